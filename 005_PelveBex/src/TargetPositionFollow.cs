/*
 * Moves the camera through a series of target-relative points while easing its follow distance, as
 * a timed camera action. On the first playing frame it takes the last position and distance stored
 * in the manager, then the first unused position entry, whose offset is rotated by the target's
 * yaw into a destination, along with that entry's distance settings. Each frame the point slides
 * along the straight line from the old start toward the destination, the distance eases toward its
 * goal, and the camera is placed behind the point along its own backward axis. At the end time the
 * position and distance are written back to the manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetPositionFollow : CameraActionBase
{
	float _DistanceTime = 0;
	float _StartDistance = 0;
	float _ResultLerp = 0;
	
	public bool _UseHideMap = false;
	
	
	public List<CCameraPositionData> lst_TargetPosition = new List<CCameraPositionData>();
	
	CCameraPositionData _pTargetPosition = null;
	CCameraFollowDistanceData _pDistancData = null;
	float _MoveDeltaTime = 0;
	
	Quaternion _QtRoateY = Quaternion.Euler(0, 0, 0);
	float _StartPositionLength = 0;    //시작 지점에서 목표지점까지의 거리
	float _PositionTargetDistance = 0; //회전된 후에 카메라가 따라갈 지점까지의 거리
	float _PositionTime = 0;
	float _RealPositionMoveTime = 0;
	float _ResultLerpPosition = 0; //포지션 이동의 최종 결과
	
	float _RemainTime = 0; //보상해줘야할 딜레이 타임
	float _DelayOverTime = 0; //오버된 딜레이 타임
	
	Vector3 _StartPos = Vector3.zero;
	public CReturnCameraData _OwnerReturnSetting;

	Vector3 _FirstPost = Vector3.zero;
	Vector3 _NewTargetPos = Vector3.zero;
	Vector3 _OldStartPos = Vector3.zero;
	
	/// <summary>
	/// Returns the point _ResultLerpPosition units along the unit direction from _OldStartPos to
	/// _NewTargetPos, or _StartPos with no target; if the two points coincide, Normalize gives zero
	/// and the point stays at the old start.
	/// </summary>
	Vector3	TargetLookAtPosition
	{
		get{
			Vector3 _Pos = Vector3.zero;
			if(_Target != null)
			{
				Vector3 _RotationPos = Vector3.zero;

				float y = _Mng.GetCamera().transform.eulerAngles.y;
				
				_QtRoateY = Quaternion.Euler( 0, y, 0);

	            Vector3 dir = _NewTargetPos - _OldStartPos;
	            dir.Normalize();

				_RotationPos = dir * _ResultLerpPosition;

				_Pos = _OldStartPos + _RotationPos;

			}
			
			else
			{
				_Pos = _StartPos;
			}
			return _Pos;
		}		
	}
	
	
	
	void Awake () 
	{
		eAction = ECameraAction.eTargetPositonFollow;
	}
	
	void Start () 
	{

	}




	/// <summary>
	/// The offset is rotated by the target's yaw only and added to the position captured at first
	/// start, not the current one; e.g. yaw 90 turns offset (0,0,5) into (5,0,0).
	/// </summary>
	void GetRotateMoveTargetPosition(CCameraPositionData pData)
	{
		Vector3 _LookPos = Vector3.zero;
		Vector3 _RotationPos = Vector3.zero;
		
		_RotationPos = _StartPos;
		float Y = 0;
		if(_Target != null)
		{
			Y = _Target.transform.eulerAngles.y;
			
			Quaternion _QtRoateY = Quaternion.Euler( 0, Y, 0);
			_RotationPos = _QtRoateY * pData._TargetPosition;
			
			_LookPos = _FirstPost + _RotationPos - _StartPos;
			_PositionTargetDistance = _LookPos.magnitude;

			_NewTargetPos = _FirstPost + _RotationPos;
		}
		else
		{
			_PositionTargetDistance = 0;
			_NewTargetPos = _StartPos;
		}
	}
	
	/// <summary>
	/// Hands out the first entry in list order not yet used and marks it, or null once all are
	/// used.
	/// </summary>
	CCameraPositionData GetNotUsedData()
	{
		if (lst_TargetPosition == null)
			return null;
		
		CCameraPositionData data = null ; 
		foreach (CCameraPositionData iter in	lst_TargetPosition)
		{
			if (iter.IsUsed())
				continue  ; 
			
			iter.SetUsed(true) ; 
			data = iter ; 
			
			break ; 
		}
		return data;
	}
	
	
	/// <summary>
	/// Sets the old start to the current point, so each entry moves in a straight line from where
	/// the previous one stopped; only the upper bound of the weighted rate is clamped here.
	/// </summary>
	CCameraPositionData	GetNextTargetPosition()
	{ 
		CCameraPositionData pData = null;
		pData = GetNotUsedData();
		
		if (pData == null)
			return null;
		
		pData.SetMoveEnd(false);
		GetRotateMoveTargetPosition(pData);

		_OldStartPos = _StartPos ;
		_RemainTime = 0;
		_DelayOverTime = 0;
		_MoveDeltaTime = 0;
		_ResultLerpPosition = 0;
		_StartPositionLength = 0;
		_PositionTime = 0;
		_RealPositionMoveTime = 0;
		
		if (pData._WeightedRateTime > 1.0f)
			pData._WeightedRateTime = 1.0f;
		return pData;
	}
	
	/// <summary>
	/// Returns the entry's embedded distance settings with the entry's start delay and move time
	/// copied in, or null when its target distance is 0; the ease restarts from the current
	/// distance.
	/// </summary>
	CCameraFollowDistanceData GetNextDistance()
	{
		CCameraFollowDistanceData pData = null;
		if(_pTargetPosition == null || _pTargetPosition._CameraDistance._TargetDistance ==  0)
			return null;
		
		
		_StartDistance = _ResultLerp;
		_DistanceTime = 0;
		pData = _pTargetPosition._CameraDistance;
		pData.SetStartDelay(_pTargetPosition._MovingStartDelay);
		pData.SetDistancdeMoveTime(_pTargetPosition._PositionMovingTime);
		
		return pData;
	}
	
	
	public override void InitFirst()
	{
		base.InitFirst();
		
		foreach(CCameraPositionData iter in lst_TargetPosition )
		{
			iter.SetUsed(false);
		}

		_pTargetPosition = null;
		_pDistancData = null;
		
		_DistanceTime = 0;
		_StartDistance = 0;
		_ResultLerp = 0;
		
		_StartPos = Vector3.zero;
		
		_MoveDeltaTime = 0;
		
		_QtRoateY = Quaternion.Euler( 0, 0, 0);
		_StartPositionLength = 0;    //시작 지점에서 목표지점까지의 거리
		_PositionTargetDistance = 0; 
		_PositionTime = 0;
		_RealPositionMoveTime = 0;
		_ResultLerpPosition = 0;
		
		_RemainTime = 0; //보상해줘야할 딜레이 타임
		_DelayOverTime = 0; //오버된 딜레이 타임

		_FirstPost = Vector3.zero ;

		_NewTargetPos = Vector3.zero;
		_OldStartPos = Vector3.zero;
	}
	
	/// <summary>
	/// Picks up the manager's last distance and position as the starting state, so this action
	/// continues from where a previous one left the camera.
	/// </summary>
	void FirstStart()
	{
		if (_UseHideMap && _Mng.GetCamera() != null)
			_Mng.GetCamera().SetMapCullingMask(EodCamera.eCulMode.DarkMap);
		
		if(eAttatchObject == EAttatchObject.eOwnerForwardDirect)
			eAttatchObject = EAttatchObject.eOwner;
		
		
		_FirstStart = false;
		
		
		_StartDistance = _Mng.GetLastDistance();
		_StartPos = _Mng.GetLastPos();

		_ResultLerp = _StartDistance;
		
		_FirstPost = _StartPos;
		
		CheckTarget();
		_pTargetPosition = GetNextTargetPosition();
		if (_pTargetPosition != null)
			_pDistancData = GetNextDistance();

		if (_Mng.GetCamera() != null)
		{
			if (_pDistancData != null && 
				_pDistancData._TargetDistance ==  0)
				_pDistancData._TargetDistance = _Mng.GetCamera().DistanceToFollowingTarget;
		}
		
		if (_pDistancData != null)
		{
			if (_pDistancData._WeightedRateTime < 0.0f)
				_pDistancData._WeightedRateTime = 0.0f;
			
			
			if (_pDistancData._WeightedRateTime > 1.0f)
				_pDistancData._WeightedRateTime = 1.0f;
		}
	}
	
	/// <summary>
	/// Eases the distance along the path like the rotation action: below the weighted point the
	/// result feeds back into its start value, after it a plain lerp finishes.
	/// </summary>
	public void UpdateFollowLength()
	{
		if (_MoveDeltaTime < _pTargetPosition._MovingStartDelay)
			return;
		
		_RealPositionMoveTime += (Time.deltaTime * _PlayerAniSpeedPer / _pTargetPosition._PositionMovingTime);
		bool _FastMove = false;
		if (_RealPositionMoveTime >= _pTargetPosition._WeightedRateTime)
			_FastMove = true;
		
		if (!_FastMove)
		{
			_StartPositionLength = Mathf.Lerp(_StartPositionLength, _PositionTargetDistance, _RealPositionMoveTime);
			_ResultLerpPosition = _StartPositionLength;
		}
		
		else
		{
			_ResultLerpPosition = Mathf.Lerp(_StartPositionLength, _PositionTargetDistance, _RealPositionMoveTime);
		}

		_StartPos =	TargetLookAtPosition ;
		
		
		// Overshoot past progress 1 is converted back to seconds for the next entry, e.g. progress
		// 1.1 with a 2-second move leaves 0.2 seconds.
		if (_RealPositionMoveTime >= 1.0f)
		{
			_RemainTime = (_RealPositionMoveTime * _pTargetPosition._PositionMovingTime) - _pTargetPosition._PositionMovingTime;
			_pTargetPosition.SetMoveEnd(true);
		}
	}
	
	
	
	// Update is called once per frame
	public override void UpdateAction() 
	{
		_DeltaTime += Time.deltaTime * _PlayerAniSpeedPer;
		
		if (!_Play && _DeltaTime >= _StartTime)
		{
			_Play = true;
			_Mng.SetStartMove(GetIndex());
		}
		
		if (!_Play)
			return;	
		
		if (_FirstStart)
			FirstStart();
		
		// Stores the final distance and point in the manager, where a following action's first
		// start reads them, and hands the owner-return speed setting to the camera.
		if (_Play && _DeltaTime >= _EndTime)
		{
			if (_UseHideMap && _Mng.GetCamera() != null)
				_Mng.GetCamera().SetMapCullingMask(EodCamera.eCulMode.Orginal);
			
			
			_Play = true;
			_Mng.SetEndMove(GetIndex());

			_Mng.SetLastDistance(_ResultLerp);
			_Mng.SetLastPos(_StartPos);
			
			if (_Mng.GetCamera() != null)
			{
				_Mng.GetCamera().SetOwnerPosReturnSpeed(_OwnerReturnSetting);
			}
			
		}
		
		
		_MoveDeltaTime += (Time.deltaTime * _PlayerAniSpeedPer) + _RemainTime;
		_DelayOverTime = _RemainTime;
		_RemainTime = 0;
		
		// The distance eases with the same feedback lerp, using the carried overshoot once in its
		// first step after the delay.
		if (_pDistancData != null && _MoveDeltaTime >= _pDistancData.GetStartDelay())
		{
			_DistanceTime += (Time.deltaTime * _PlayerAniSpeedPer + _DelayOverTime) / _pDistancData.GetObjectDistanceMoveTime();
			_DelayOverTime = 0;
			bool _Fast = false;
			if (_DistanceTime >= _pDistancData._WeightedRateTime)
				_Fast = true;
			
			if (!_Fast)
			{
				_StartDistance = Mathf.Lerp(_StartDistance, _pDistancData._TargetDistance, _DistanceTime);
				_ResultLerp = _StartDistance;
			}
			else
			{
				_ResultLerp = Mathf.Lerp(_StartDistance, _pDistancData._TargetDistance, _DistanceTime);
			}
			// Dropping the settings keeps _ResultLerp at its final value until the next entry
			// supplies new ones.
			if (_DistanceTime >= 1.0f)
			{
				_pDistancData = null;
				
			}

		}

		SetLastPlayDistance(_ResultLerp);
		
		CheckTarget();


		if (_Mng.GetCamera() != null)
		{
			if (_pTargetPosition != null && !_pTargetPosition.IsMoveEnd())
			{
				UpdateFollowLength();
				if (_pTargetPosition.IsMoveEnd())
				{
					_pTargetPosition = GetNextTargetPosition();
					if (_pTargetPosition != null)
						_pDistancData = GetNextDistance();
				}
			}




			SetLastPlayPosition(_StartPos);



			// The camera keeps its rotation and is placed behind the moving point along its
			// backward axis at the eased distance plus its zoom-in distance and shake offset.
			Vector3 dir = -_Mng.GetCamera().transform.forward;
		
			var wanted= dir * (_ResultLerp + _Mng.GetCamera().DistanceZoomIn);
			

				
			
				_Mng.GetCamera().transform.position = _StartPos + wanted + _Mng.GetCamera().ShakeOffset;
			

		}
	}
	
	public void SetTarget(EodEntity pTarget)
	{
		_Target = pTarget;
	}
}
