/*
 * Plays a timed camera rotation: once the accumulated, animation-speed-scaled time passes the
 * start time it notifies the manager, and on the first playing frame it captures the camera's
 * Euler angles and takes the first unused X and Y rotation segments. Each frame the two axes
 * advance independently, offsetting pitch and yaw from the captured base, and a finished segment
 * is replaced by the next unused one in its list. Time that overshoots a finished segment is
 * carried into the next segment's delay and progress. InitFirst must run before replaying so
 * segments become unused again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraRotate : CameraActionBase
{
	float fDeltaTime = 0;
	public bool _UseHideMap = false;
	
	public List<CRotateXData> lst_RotateX = new List<CRotateXData>();
	
	public List<CRotateYData> lst_RotateY = new List<CRotateYData>();

	CRotateXData _CameraRotateX = null;
	public	bool	_UseYRotateTargetFrontStart = false;
	CRotateYData _CameraRotateY = null;

		
	float _MoveDeltaTimeX = 0;
	float _MoveDeltaTimeY = 0;
	
	float _StartRotationXValue = 0;
	float _StartRotationYValue = 0;
	
	float _RealRotateXTime = 0;
	float _RealRotateYTime = 0;
	
	float _ResultLerpRotateX = 0;
	float _ResultLerpRotateY = 0;
	
	float _FistAngleX = 0;
	float _FistAngleY = 0;
	float _FistAngleZ = 0;

	float _RemainTimeX = 0; //보상해줘야할 딜레이 타임
	float _DelayOverTimeX = 0; //오버된 딜레이 타임
	
	float _RemainTimeY = 0; //보상해줘야할 딜레이 타임
	float _DelayOverTimeY = 0; //오버된 딜레이 타임
	
	
	void Awake () 
	{
		eAction = ECameraAction.eRotate;
	}
	
	void Start () 
	{
		
	}
	
	/// <summary>
	/// Returns the first segment in list order not yet marked used and marks it, so each segment is
	/// handed out at most once per play; returns null when all are used or the list is empty.
	/// </summary>
	CRotateXData GetNotUsedXData()
	{
		if (lst_RotateX == null)
			return null;
		
		CRotateXData data = null; 
		foreach (CRotateXData iter in lst_RotateX)
		{
			if (iter.IsUsed())
				continue; 
			
			iter.SetUsed(true) ; 
			data = iter; 
			
			break; 
			
		}
		return data;	
	}
	
	
	/// <summary>
	/// Resets X progress and re-reads the camera's current pitch and roll as the new base, so the
	/// next segment rotates relative to where the previous one ended.
	/// </summary>
	CRotateXData GetNextRotateX()
	{
		CRotateXData pData = null; 
		pData = GetNotUsedXData();
		
		if (pData == null)
			return null;
		
		_RealRotateXTime = 0;
		_MoveDeltaTimeX = 0;
		_ResultLerpRotateX = 0;
		_StartRotationXValue = 0;
		
		if (_Mng.GetCamera() != null)
		{
			Vector3 _Angle = _Mng.GetCamera().transform.eulerAngles;
			_FistAngleX = _Angle.x;
			_FistAngleZ = _Angle.z;
		}
		
		InitX();
		return pData;
	}
	
	CRotateYData GetNotUsedYData()
	{
		if (lst_RotateY == null)
			return null;

		CRotateYData data = null; 
		foreach (CRotateYData iter in lst_RotateY)
		{
			if (iter.IsUsed())
				continue; 
			
			iter.SetUsed(true) ; 
			data = iter; 
			
			break; 
		}
		return data;	
	}
	
	CRotateYData GetNextRotateY()
	{
		CRotateYData pData = null; 
		pData = GetNotUsedYData();
		
		if (pData == null)
			return null;
		
		_RealRotateYTime = 0;
		_MoveDeltaTimeY = 0;
		_ResultLerpRotateY = 0;
		_StartRotationYValue = 0;
		
		if (_Mng.GetCamera() != null)
		{
			Vector3 _Angle = _Mng.GetCamera().transform.eulerAngles;
			_FistAngleY = _Angle.y;
			_FistAngleZ = _Angle.z;
		}
		
		InitY();
		return pData;

	}
	
	/// <summary>
	/// Clamps the current X segment's _WeightedRateTime into 0..1, the progress point past which
	/// UpdateRotateX stops feeding the lerp result back into its start value.
	/// </summary>
	void InitX()
	{
		if (_CameraRotateX != null)
		{
			if (_CameraRotateX._WeightedRateTime < 0.0f)
				_CameraRotateX._WeightedRateTime = 0.0f;
			if (_CameraRotateX._WeightedRateTime > 1.0f)
				_CameraRotateX._WeightedRateTime = 1.0f;
		}
	}
	
	void InitY()
	{
		if (_CameraRotateY != null)
		{
			if (_CameraRotateY._WeightedRateTime < 0.0f)
				_CameraRotateY._WeightedRateTime = 0.0f;
			if (_CameraRotateY._WeightedRateTime > 1.0f)
				_CameraRotateY._WeightedRateTime = 1.0f;
		}
	}
	
	/// <summary>
	/// Clears every segment's used and end flags and all timing and angle state; both lists are
	/// iterated without a null check, so they must exist here.
	/// </summary>
	public override void InitFirst()
	{
		base.InitFirst();
		
		foreach (CRotateXData iter in lst_RotateX)
		{
			iter.SetUsed(false);
			iter.SetRotateEnd(false);
		}
		
		foreach (CRotateYData iter in lst_RotateY)
		{
			iter.SetUsed(false);
			iter.SetRotateEnd(false);
		}
		
		fDeltaTime = 0;

		_CameraRotateX = null;
		_CameraRotateY = null;
		
		_MoveDeltaTimeX = 0;
		_MoveDeltaTimeY = 0;
		
		_StartRotationXValue = 0;
		_StartRotationYValue = 0;
		
		_RealRotateXTime = 0;
		_RealRotateYTime = 0;
		
		_ResultLerpRotateX = 0;
		_ResultLerpRotateY = 0;
		
		_FistAngleX = 0;
		_FistAngleY = 0;
		_FistAngleZ = 0;

		_RemainTimeX = 0;
		_DelayOverTimeX = 0;
		
		_RemainTimeY = 0;
		_DelayOverTimeY = 0;
	}
	
	
	/// <summary>
	/// Runs once on the first playing frame: optionally darkens the map, takes the first X and Y
	/// segments and captures all three camera angles as the rotation base.
	/// </summary>
	void FirstStart()
	{
		if (_UseHideMap && _Mng.GetCamera() != null)
			_Mng.GetCamera().SetMapCullingMask(EodCamera.eCulMode.DarkMap);
		
		if(eAttatchObject == EAttatchObject.eOwnerForwardDirect)
			eAttatchObject = EAttatchObject.eOwner;
		
		_FirstStart = false;
		
		_RealRotateXTime = 0;
		_RealRotateYTime = 0;
		
		_StartRotationXValue = 0;
		_StartRotationYValue = 0;
		
		_CameraRotateX = GetNextRotateX();
		_CameraRotateY = GetNextRotateY();
		
		if (_Mng.GetCamera() != null)
		{
			Vector3 _Angle = _Mng.GetCamera().transform.eulerAngles;
			_FistAngleX = _Angle.x;
			_FistAngleY = _Angle.y;
			_FistAngleZ = _Angle.z;
		}
		
		InitX();
		InitY();
		
		// When enabled, the camera's yaw is first snapped to the target's yaw and that becomes the
		// Y base, so the Y rotation starts from the target's facing.
		if (_UseYRotateTargetFrontStart)
		{
			if (_CameraRotateY != null)
			{
				CheckTarget();
				if (_Target != null)
				{
					float _Angle = _Target.transform.eulerAngles.y;
					Vector3 angles = Vector3.zero;
					
					if (_Target != null)
					{
						angles = _Mng.GetCamera().transform.eulerAngles;
						angles.y = _Angle;
						_Mng.GetCamera().transform.eulerAngles = angles;
						_FistAngleY = angles.y;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Waits out the segment's start delay, then adds scaled frame time plus any carried overshoot
	/// divided by the duration; e.g. duration 2, deltaTime 0.1, speed 1 adds 0.05.
	/// </summary>
	public void UpdateRotateX()
	{
		if (_MoveDeltaTimeX < _CameraRotateX._RotateStartDelay)
			return;
		
		_RealRotateXTime += 
			(Time.deltaTime * _PlayerAniSpeedPer + _DelayOverTimeX) / _CameraRotateX._RotateionTime;
		_DelayOverTimeX = 0;
		bool _FastMove = false;
		if (_RealRotateXTime >= _CameraRotateX._WeightedRateTime)
			_FastMove = true;
		
		// Before the weighted point the result is written back into the start value, so the angle
		// eases out: target 90, t 0.05 gives 4.5, then t 0.1 gives 13.05. After it, a plain lerp
		// from that frozen value finishes the rest.
		if (!_FastMove)
		{
			_StartRotationXValue = Mathf.Lerp(_StartRotationXValue, _CameraRotateX._WantedRotateAngleValue, _RealRotateXTime) ; 
			_ResultLerpRotateX = _StartRotationXValue;
		}
			
		else
		{
			_ResultLerpRotateX =
				Mathf.Lerp(_StartRotationXValue, _CameraRotateX._WantedRotateAngleValue, _RealRotateXTime);
		}
		
		Vector3 _RotatePostion = Vector3.zero;
		_RotatePostion.y = _Mng.GetCamera().transform.eulerAngles.y;
		
		// FrontToDown subtracts the offset from the base pitch and any other direction adds it;
		// yaw is copied from the camera so the Y axis is not overwritten.
		if ((int)_CameraRotateX._eRotateX == (int)ERotateXDirection.FrontToDown)
			_RotatePostion.x = _FistAngleX - _ResultLerpRotateX;
		else
			_RotatePostion.x = _FistAngleX + _ResultLerpRotateX;
		
		_RotatePostion.z = _FistAngleZ;
		
		_Mng.GetCamera().transform.eulerAngles = _RotatePostion;
		
		
		// Progress 1.05 with duration 2 leaves 0.1 seconds of overshoot, which UpdateAction feeds
		// into the next segment's delay counter and first step.
		if (_RealRotateXTime >= 1.0f)
		{
			_CameraRotateX.SetRotateEnd(true);
			_RemainTimeX = _RealRotateXTime * _CameraRotateX._RotateionTime - _CameraRotateX._RotateionTime;
		}
	}
	
	public void UpdateRotateY()
	{
		if (_MoveDeltaTimeY < _CameraRotateY._RotateStartDelay)
			return;

		_RealRotateYTime += (Time.deltaTime * _PlayerAniSpeedPer + _DelayOverTimeY) / _CameraRotateY._RotateionTime;
		_DelayOverTimeY = 0;
		
		bool _FastMove = false;
		if (_RealRotateYTime >= _CameraRotateY._WeightedRateTime)
			_FastMove = true;
		
		if (!_FastMove)
		{
			_StartRotationYValue = Mathf.Lerp(_StartRotationYValue, _CameraRotateY._WantedRotateAngleValue, _RealRotateYTime);
			_ResultLerpRotateY = _StartRotationYValue;
		}
		
		else
		{
			_ResultLerpRotateY =
				Mathf.Lerp(_StartRotationYValue, _CameraRotateY._WantedRotateAngleValue, _RealRotateYTime);
		}
		
		
		Vector3 _RotatePostion = Vector3.zero;
		_RotatePostion.x = _Mng.GetCamera().transform.eulerAngles.x;
		
		// Clockwise adds the offset to the base yaw; any other direction subtracts it, while pitch
		// is kept from the camera.
		if (_CameraRotateY._eRotateY == (int)ERotateYDirection.Clockwise)
			_RotatePostion.y = _FistAngleY + _ResultLerpRotateY;
		else
			_RotatePostion.y = _FistAngleY - _ResultLerpRotateY;
		
		_RotatePostion.z = _FistAngleZ;
		
		_Mng.GetCamera().transform.eulerAngles = _RotatePostion;

		
		if (_RealRotateYTime >= 1.0f)
		{
			_CameraRotateY.SetRotateEnd(true);
			_RemainTimeY = _RealRotateYTime * _CameraRotateY._RotateionTime - _CameraRotateY._RotateionTime;
		}
	}
	
	// Update is called once per frame
	public override void UpdateAction()
	{
		// The manager is told once, when scaled time first crosses _StartTime; nothing else runs
		// before that.
		fDeltaTime += Time.deltaTime * _PlayerAniSpeedPer;
		
		if (!_Play && fDeltaTime >= _StartTime)
		{
			_Play = true;
			_Mng.SetStartRotate(GetIndex());
		}
		
		
		if (!_Play)
			return;
		
		
		if (_FirstStart)
			FirstStart();
		
		if (_Play && fDeltaTime >= _EndTime)
		{
			if (_UseHideMap && _Mng.GetCamera() != null)
				_Mng.GetCamera().SetMapCullingMask(EodCamera.eCulMode.Orginal);
			
			_Play = true;
			
			_Mng.SetEndRotete(GetIndex());
		}
		
		// Overshoot from a segment ended last frame is added to both delay counters, then moved
		// into the DelayOverTime fields so the next UpdateRotate call adds it once to progress.
		_MoveDeltaTimeX += (Time.deltaTime * _PlayerAniSpeedPer) + _RemainTimeX;
		_MoveDeltaTimeY += (Time.deltaTime * _PlayerAniSpeedPer) + _RemainTimeY;
		
		_DelayOverTimeX = _RemainTimeX;
		_RemainTimeX = 0;
		
		_DelayOverTimeY = _RemainTimeY;
		_RemainTimeY = 0;

		if (_Mng.GetCamera() != null)
		{
			// A segment that ends this frame is replaced at once, and the new one starts updating
			// on the following frame.
			if (_CameraRotateX != null && !_CameraRotateX.IsRotateEnd())
			{
				UpdateRotateX();
				if (_CameraRotateX.IsRotateEnd())
				{
					_CameraRotateX = GetNextRotateX();
				}
			}
			
			if (_CameraRotateY != null && !_CameraRotateY.IsRotateEnd())
			{
				UpdateRotateY();
				if (_CameraRotateY.IsRotateEnd())
				{
					_CameraRotateY = GetNextRotateY();
				}
			}
		}
	}
	
	public void SetTarget(EodEntity	pTarget)	 
	{ 
		_Target = pTarget;
	}   
	
	
	/// <summary>
	/// Draws a red wire sphere of radius 2 at this object's position in the editor scene view.
	/// </summary>
	void OnDrawGizmos()
	{
		Color col = Color.red;
		col.a = 1.0f;
		Gizmos.color = col;
		Gizmos.DrawWireSphere (transform.position, 2);
	}
}
