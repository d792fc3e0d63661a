/*
 * Places the camera behind a focus point, backed off along its own view axis, while easing that
 * distance through a list of distance segments taken in order. The first played frame takes its
 * starting distance from the manager and pins the look-at point to the target. It also prepares
 * the first segment. Each frame advances the segment, records distance and look-at point for
 * handoff, and writes the camera position. At end time it restores the map culling mask and passes
 * its final distance and look-at point to the manager.
 */
using System.Collections.Generic;
using UnityEngine;
public class TargetAttatch : CameraActionBase {
	private float _DistanceTime;
	private float _StartDistance;
	private Vector3 _StartPos = Vector3.zero;
	public List<CCameraDistanceData> lst_CamerDistance = new List<CCameraDistanceData>(); 
	private float _ResultLerp;
	public bool _UseHideMap = false;
	
	/// <summary>
	/// Falls back to the last known focus position when the target is gone, then adds the camera's
	/// configured view offset.
	/// </summary>
	Vector3 LookAtPosition {
		get {
			Vector3 targetPosition = Vector3.zero;
			
            if (_Target != null) {
                targetPosition = _Target.CameraFocusPosition;
            }
            else {
            	targetPosition = _StartPos;
            }
			
			if(_Mng.GetCamera() != null) {
				return targetPosition + _Mng.GetCamera().Configuration.cameraReviseViewPoint;
			} 				
			return targetPosition;			
		}
	}	
		
	private CCameraDistanceData _pDistancData;
	private float _DistanceRemainTime;
	private float _DistanceDeltaTime;
	
	void Awake() {
		eAction = ECameraAction.eTargetAttatch;
	}
	
	void Start() {
	}
	
	/// <summary>
	/// Marks the returned entry used, so each entry plays once per run until InitFirst clears the
	/// flags. Returns null when all entries are used.
	/// </summary>
	private CCameraDistanceData GetNotUsedData() {
		if(lst_CamerDistance == null) {
			return null;
		}
		
		CCameraDistanceData pResult = null;
		foreach(var iter in lst_CamerDistance) {
			if(iter.IsUsed()) {
				continue;
			}
			
			iter.SetUsed(true);
			pResult = iter;
			break;
		}
		
		return pResult;
	}
	
	private CCameraDistanceData GetNextDistance() {
		CCameraDistanceData pResult = null;
		
		pResult = GetNotUsedData();
    	if(pResult == null) {
    		return null;
    	}
    	
		_DistanceDeltaTime = 0;
		
    	// A new segment starts from the current eased distance, which keeps the distance
    	// continuous across segments.
    	_StartDistance = _ResultLerp;
    	_DistanceTime = 0;
    	
    	if(pResult._UseMapDistance) {
    		if(_Mng.GetCamera() != null) {
    			pResult._TargetDistance = _Mng.GetCamera().DistanceToFollowingTarget;
    		}
    		else {
    			pResult._TargetDistance = _StartDistance;
    		}    		
    	}
    	
		return pResult;
	}
	
	
	public override void InitFirst() {
		base.InitFirst();	
		
		foreach(var iter in lst_CamerDistance) {
			iter.SetUsed(false);
		}
    	_pDistancData = null;
    	
    	_DistanceTime = 0;
    	_StartDistance = 0;
    	_ResultLerp = 0;
		
		_DistanceRemainTime = 0;
		_DistanceDeltaTime = 0;
		
		_StartPos = Vector3.zero;
	}
	
	private void FirstStart() {
		if(_UseHideMap) {
			if(_Mng.GetCamera() != null) {
				_Mng.GetCamera().SetMapCullingMask(EodCamera.eCulMode.DarkMap);
			}
		}
		
		// Rewrites the field itself, and InitFirst does not restore it for later runs.
		if(eAttatchObject == EAttatchObject.eOwnerForwardDirect ) {
			eAttatchObject = EAttatchObject.eOwner;
		}
		
		CheckTarget();
		
		_FirstStart = false;
	    	_StartDistance = _Mng.GetLastDistance();
			if(_Target != null) {
		    	_StartPos = _Target.CameraFocusPosition;
			}    	
			_ResultLerp = _StartDistance;
		
			_pDistancData = GetNextDistance();
	    	if(_Mng.GetCamera() != null && _pDistancData != null) {
	    		// A zero target distance means the camera's following distance. This and the clamp
	    		// below apply to the first segment only.
	    		if(_pDistancData._TargetDistance == 0) {
	    			_pDistancData._TargetDistance = _Mng.GetCamera().DistanceToFollowingTarget;
	    		}
        	}   
        	
        	if(_pDistancData != null) {
        		if(_pDistancData._WeightedRateTime < 0) {
        			_pDistancData._WeightedRateTime = 0;
        		}
        		
        		if(_pDistancData._WeightedRateTime > 1) {
        			_pDistancData._WeightedRateTime = 1;
        		}
        	}
	}
	
	public override void UpdateAction () {
		_DeltaTime += Time.deltaTime * _PlayerAniSpeedPer;		
		
	    if(!_Play && _DeltaTime >= _StartTime) {
            _Play = true;
        	_Mng.SetStartMove(GetIndex());
        }		
		
        if(!_Play)
            return;
        
		if(_FirstStart) {
			FirstStart();
		}
				
		
		if(_Play && _DeltaTime >= _EndTime) {
			if(_UseHideMap) {
				if(_Mng.GetCamera() != null) {
					_Mng.GetCamera().SetMapCullingMask(EodCamera.eCulMode.Orginal);
				}
			}
			 
            _Play = true;
        	_Mng.SetEndMove(GetIndex());        	
        	// Replaces the previous frame's distance, which SetEndMove just copied, with this
        	// frame's.
        	_Mng.SetLastDistance(_ResultLerp);
        	_Mng.SetLastPos(LookAtPosition);
        }

    	_DistanceDeltaTime += Time.deltaTime * _PlayerAniSpeedPer;
		
    	if(_pDistancData != null) {
    		if(_pDistancData._StartDelay <= _DistanceDeltaTime) {
		    	// Progress is scaled elapsed time over the segment's move time, plus time left
		    	// over from the previous segment.
		    	_DistanceTime  += (Time.deltaTime * _PlayerAniSpeedPer + _DistanceRemainTime) / _pDistancData._DistanceMoveTime;
    			_DistanceRemainTime = 0;
    			
		    	bool bChanged = false; 
		    	if(_DistanceTime >= _pDistancData._WeightedRateTime) {
		    		bChanged = true;	
		    	}
		    	
		    	// Before the weighted rate time the start point itself chases the target, giving a
		    	// fast ease-in; after it, the lerp runs from the frozen start. Example with no
		    	// start delay, 10 to 20 over 1s, weight 0.5 and 0.25s frames: the values are 12.5,
		    	// 16.25, 18.125, then 20.
		    	if(!bChanged) {
		    		_StartDistance = Mathf.Lerp(_StartDistance, _pDistancData._TargetDistance, _DistanceTime);
		    		_ResultLerp = _StartDistance;
		    	} else {
		    		_ResultLerp = Mathf.Lerp(_StartDistance, _pDistancData._TargetDistance, _DistanceTime);
	    		}
		    	
		    	if(_DistanceTime >= 1) {
		    		// Overshoot in seconds is carried into the next segment's progress and delay
		    		// timer; move time 2 with progress 1.1 leaves 0.2s. A non-positive move time
		    		// carries nothing.
		    		_DistanceRemainTime = _pDistancData._DistanceMoveTime > 0 ? _DistanceTime * _pDistancData._DistanceMoveTime - _pDistancData._DistanceMoveTime : 0;
		    		
			    	_pDistancData = GetNextDistance();	
	    			_DistanceDeltaTime += _DistanceRemainTime;
		    	}
    		}
    	}
		
		SetLastPlayDistance(_ResultLerp);
    	
		
    	CheckTarget();
    	if(_Mng.GetCamera() != null) {
   		
        	// The camera keeps its rotation and is pushed back along its view axis by the eased
        	// distance plus zoom, then shaken.
        	Vector3 myDir = -_Mng.GetCamera().transform.forward;
			Vector3 offsetPos = myDir * (_ResultLerp + _Mng.GetCamera().DistanceZoomIn);
			if(_Target != null) {
				_StartPos = _Target.CameraFocusPosition;
			}
			SetLastPlayPosition(LookAtPosition);
			_Mng.GetCamera().transform.position = LookAtPosition + offsetPos + _Mng.GetCamera().ShakeOffset;
		}		
			
	}

}
