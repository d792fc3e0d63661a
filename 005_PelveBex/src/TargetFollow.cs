/*
 * Moves the camera's look-at point at a fixed speed from where the previous action left it toward
 * a target, then tracks the target exactly once it reaches it. The camera sits behind that point
 * along its own view axis. Its distance comes from the camera's current result each frame and can
 * be eased through a list of distance segments taken in order. At end time it hands its distance
 * and look-at point to the manager and gives the camera its owner return setting.
 */
using System.Collections.Generic;
using UnityEngine;
public class TargetFollow : CameraActionBase {
	// 플레이어를 추적하도록 한다.
			
	public float _MovingSpeed = 1.0f;
	public float _MovingStartDelay;
	private float _DistanceTime;
	private float _StartDistance;
	private bool _UpdateMovingEnd;
	
	private Vector3 _StartPos = Vector3.zero;
	private Vector3 _OwnerDirectTarget = Vector3.zero;
	public List<CCameraDistanceData> lst_CamerDistance = new List<CCameraDistanceData>(); 
	private float _ResultLerp;
	public bool _UseHideMap = false;
	public float _OwnerDirectTagertLength;
	
	/// <summary>
	/// In forward-direct mode this uses the point fixed at first start. Without a target it returns
	/// the current point unchanged and without the view offset, so following stops moving. It reads
	/// the camera without a null check and is only reached when the camera is set.
	/// </summary>
	Vector3 TargetLookAtPosition {
		get {
			Vector3 targetPosition;
            if(eAttatchObject == EAttatchObject.eOwnerForwardDirect) {
            	targetPosition = _OwnerDirectTarget;
            } else if (_Target != null) {
                targetPosition = _Target.CameraFocusPosition;
            } else {
            	return _StartPos;
            }
			
			return targetPosition + _Mng.GetCamera().Configuration.cameraReviseViewPoint;
		}
	}
	
		
	private CCameraDistanceData _pDistancData;
	private float _MoveDeltaTime;
	
	private float _DistanceRemainTime;
	private float _DistanceDelayOverTime;
	private float _DistanceDeltaTime;
	public CReturnCameraData _OwnerReturnSetting;
	
	void Awake() {
		eAction = ECameraAction.eTargetFollow;
	}
	
	void Start() {
	}
					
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
    	
    	_StartDistance = _ResultLerp;
    	_DistanceTime = 0;
    	
    	_DistanceDeltaTime = 0;
    	
    	if(pResult._UseMapDistance) {
    		if(_Mng.GetCamera() != null) {
    			pResult._TargetDistance = _Mng.GetCamera().DistanceToFollowingTarget;
    		} else {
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
		
		_UpdateMovingEnd = false;		
		
		_StartPos = Vector3.zero;
		_OwnerDirectTarget = Vector3.zero;
		
		_MoveDeltaTime = 0;
		
		_DistanceRemainTime = 0;
		_DistanceDelayOverTime = 0;
		_DistanceDeltaTime = 0;			
	}
	
	private void FirstStart() {
		if(_UseHideMap) {
			if(_Mng.GetCamera() != null) {
				_Mng.GetCamera().SetMapCullingMask(EodCamera.eCulMode.DarkMap);
			}
		}
		
		_FirstStart = false;
	    	_StartDistance = _Mng.GetLastDistance();
	    	// Continues from where the previous action put the look-at point.
	    	_StartPos = _Mng.GetLastPos();	
			_ResultLerp = _StartDistance;
		
			_pDistancData = GetNextDistance();
			
			// Fixes a point ahead of the owner's facing at first start; the point does not move
			// with the owner afterward.
			if(eAttatchObject == EAttatchObject.eOwnerForwardDirect) {
				CheckTarget();
				if(_Target != null) {
					Vector3 myDir = _Target.Forward;
					myDir.Normalize();
					
					_OwnerDirectTarget = _Target.CameraFocusPosition + (myDir * _OwnerDirectTagertLength);
				}
			}
			
	    	if(_Mng.GetCamera() != null && _pDistancData != null) {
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
	
	public void UpdateFollowLength() {
		// Nothing moves until the scaled time since start passes the moving delay.
		if(_MoveDeltaTime < _MovingStartDelay) {
			return;
		}
		
        Vector3 targetPosition = TargetLookAtPosition;
        
        Vector3 deltaPosition = targetPosition - _StartPos;

        if(deltaPosition.magnitude > 0.0f) {
            float fSrcLength = deltaPosition.magnitude;
            Vector3 dir = deltaPosition;
            dir.Normalize();

            Vector3 vMove = dir * _MovingSpeed * (Time.deltaTime * _PlayerAniSpeedPer);

            // Steps toward the target at _MovingSpeed per scaled second and snaps once a step
            // would reach it; after that, UpdateAction tracks the target directly. Example: speed
            // 1 with a 0.5s scaled frame moves 0.5 across a gap of 3, and snaps across a gap of
            // 0.3.
            if(vMove.magnitude < fSrcLength) {
                _StartPos += vMove;
            }
            else {
                _UpdateMovingEnd = true;
                _StartPos = TargetLookAtPosition;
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
        	_Mng.SetLastDistance(_ResultLerp);
        	_Mng.SetLastPos(_StartPos);
        	if(_Mng.GetCamera() != null) {
        		_Mng.GetCamera().SetOwnerPosReturnSpeed(_OwnerReturnSetting);
        	}
        }

		if(_Mng.GetCamera() != null) {
			// The camera's current result distance is taken each frame, so with no active segment
			// the distance follows the camera.
			_ResultLerp = _Mng.GetCamera().NowResultLerp;		
		}
    	// Leftover time from a finished segment enters the move timer and, through
    	// _DistanceDelayOverTime, the next segment's progress one frame later.
    	_MoveDeltaTime += Time.deltaTime * _PlayerAniSpeedPer + _DistanceRemainTime;
    	_DistanceDelayOverTime = _DistanceRemainTime;
    	
    	_DistanceRemainTime = 0;
    	
    	
    	_DistanceDeltaTime += (Time.deltaTime * _PlayerAniSpeedPer) ;
		if(_pDistancData != null) {
    		if(_pDistancData._StartDelay <= _DistanceDeltaTime) {
		    	if(_pDistancData._DistanceMoveTime != 0) {
		    		_DistanceTime  += (Time.deltaTime * _PlayerAniSpeedPer + _DistanceDelayOverTime) / _pDistancData._DistanceMoveTime;
		    	} else {
		    		// A zero move time completes the segment at once.
		    		_DistanceTime = 1;
		    	}
				_DistanceDelayOverTime = 0;		    	
		    	bool bChanged = false; 
		    	if(_DistanceTime >= _pDistancData._WeightedRateTime) {
		    		bChanged = true;	
		    	}
		    	
		    	if(!bChanged) {
		    		_StartDistance = Mathf.Lerp(_StartDistance, _pDistancData._TargetDistance, _DistanceTime);
		    		_ResultLerp = _StartDistance;
		    	} else {
		    		_ResultLerp = Mathf.Lerp(_StartDistance, _pDistancData._TargetDistance, _DistanceTime);
	    		}
		    	
		    	if(_DistanceTime >= 1) {		    		
		    		// Overshoot in seconds goes to the new segment's delay timer now and to its
		    		// progress next frame; move time 2 with progress 1.1 leaves 0.2s.
		    		_DistanceRemainTime = _DistanceTime * _pDistancData._DistanceMoveTime - _pDistancData._DistanceMoveTime;
		    		
			    	_pDistancData = GetNextDistance();	
	    			_DistanceDeltaTime += _DistanceRemainTime;
		    	}
    		}
    	}		
		SetLastPlayDistance(_ResultLerp);
		
		CheckTarget();		
		
    	if(_Mng.GetCamera() != null) {
    		// Once the target is reached, the look-at point is locked to it every frame.
    		if(!_UpdateMovingEnd) {
	    		UpdateFollowLength();
    		} else {
    			_StartPos = TargetLookAtPosition;
    		}
        	SetLastPlayPosition(_StartPos);	
        	
        	Vector3 myDir = -_Mng.GetCamera().transform.forward;
			Vector3 offsetPos = myDir * (_ResultLerp + _Mng.GetCamera().DistanceZoomIn);        	
			
			_Mng.GetCamera().transform.position = _StartPos + offsetPos + _Mng.GetCamera().ShakeOffset;
		}
	}
	
	public void SetTarget(EodEntity pTarget) {
		// CheckTarget keeps this target, but InitFirst clears it, so it holds only when set after
		// InitStart.
		_Target = pTarget;
	}

}
