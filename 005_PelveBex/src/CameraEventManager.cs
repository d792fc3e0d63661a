/*
 * Runs a camera event built from two child nodes, one holding move actions and one holding rotate
 * actions. Awake collects and numbers the actions, and InitStart resets them and starts the run.
 * LateUpdate then advances every unfinished rotate action, followed by every unfinished move
 * action. Update ends the run once every action is marked ended, handing the stored last distance
 * and position back to the camera. Actions pass their index to SetStartMove and SetEndMove to end
 * earlier actions and themselves.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraEventManager : UnityEngine.MonoBehaviour {
	private bool _Start;
	private EodCamera _Camera;
	private CameraActionBase _NowMoveCamera;
	private CameraActionBase _NowRotateCamera;
	private List<CameraActionBase> lst_ActionMove = new List<CameraActionBase>();
	private List<CameraActionBase> lst_ActioneRotate = new List<CameraActionBase>();
	private List<CameraActionBase> lst_RemoveActionMove = new List<CameraActionBase>();
	private List<CameraActionBase> lst_RemoveActionRotate = new List<CameraActionBase>();
	/// <summary>
	/// Given to the first move action as its starting distance and to the camera when the event
	/// finishes. It holds 10 until an action overwrites it.
	/// </summary>
	private float _LastDitance = 10.0f;
	private UnityEngine.Vector3 _LastPos = UnityEngine.Vector3.zero;
	
	Transform moveEventRoot;
    Transform rotateEventRoot;
    
    public void ResetStart() {
    	_Start = false;
    }
    
	public void InitStart() {
		_Start = true;
		
		foreach (var iter in lst_ActionMove) {
			iter.InitFirst();
		}
		
		foreach(var iter in lst_ActioneRotate) {
			iter.InitFirst();
		}
	}
	
	void Awake () {
		FindBaseNodes();
	}
	
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		// An idle manager with no camera removes its own game object.
		if(_Start == false) {
			if(_Camera == null) {
				Destroy(gameObject);
			}
			return;
		}
		
		RemoveCheck();
		
	}
	
	void LateUpdate() {
		if(_Start == false) {
			return;
		}
		
		bool bExistMove = false;
		
		foreach(var iter in lst_ActioneRotate) {
			if(iter.IsEnd() == false) {
				iter.UpdateAction();
			}
		}
		
		foreach(var iter in lst_ActionMove) {
			if(iter.IsEnd() == false) {
				bExistMove = true;
				break;	
			}
		}				
		
		if(bExistMove) {
			foreach(var iter in lst_ActionMove) {
				if(iter.IsEnd() == false) {
					bExistMove = true;
					iter.UpdateAction();	
				}
			}
		} else {
			// With no unfinished move action left, positioning falls back to the camera's own
			// event-position update.
			if(_Camera != null) {
				_Camera.UpdateEventCameraPosion();
			}
		}		
	}

	
	public void SetCamera(EodCamera eodCamera) {
		_Camera = eodCamera;
		
	}
	
	public EodCamera GetCamera() {
		return _Camera;
	}
	
	public void SetLastDistance(float fDistance) {
		_LastDitance = fDistance;
	}
	
	public void SetLastPos(UnityEngine.Vector3 vPos) {
		_LastPos = vPos;
	}
	
	public void SetStartMove(int nStartIndex) {
		foreach(var iter in lst_ActionMove) {			
			// Ends only the first action in list order whose index is lower than the caller's.
			// With indices 1, 2, 3 and a caller of 3, action 1 ends and action 2 keeps running.
			if(iter.GetIndex() < nStartIndex) {
				iter.SetEnd();
				break;
			}					
		}
	}
	
	public void SetEndMove(int nEndIndex) {
		foreach(var iter in lst_ActionMove) {
			
			if(iter.GetIndex() == nEndIndex) {
				// Copies the action's last recorded distance before ending it, so the camera can
				// resume from it when the event finishes.
				_LastDitance = iter.GetLastPlayDistance();
				iter.SetEnd();
				break;
			}					
		}
	}
	
	public void SetStartRotate(int nStartIndex) {
		foreach(var iter in lst_ActioneRotate) {			
			if(iter.GetIndex() < nStartIndex) {
				iter.SetEnd();
				break;
			}					
		}
	}
	
	public void SetEndRotete(int nEndIndex) {
		foreach(var iter in lst_ActioneRotate) {
			
			if(iter.GetIndex() == nEndIndex) {
				iter.SetEnd();
				break;
			}					
		}
	}
	
	private void RemoveCheck() {
		int nLeftMoveEvent = 0;
		foreach(var iter in lst_ActionMove) {			
			if(iter.IsEnd() == false) {
				nLeftMoveEvent++;
			}
		}	
		
		int nLeftRotateEvent = 0;
				
		foreach(var iter in lst_ActioneRotate) {			
			if(iter.IsEnd() == false) {
				nLeftRotateEvent++;
			}
		}
				
		// Fires once all move and rotate actions are ended. With empty lists, the event finishes
		// on its first started frame.
		if(nLeftMoveEvent <= 0 && nLeftRotateEvent <= 0) {	
			_Start = false;
			
			if(_Camera != null) {
				_Camera.Mode = EodCamera.eMode.Normal;
				_Camera.SetLastDistance(_LastDitance);
				_Camera.SetLastPos(_LastPos);
				_Camera.ResetCameraEvent();
			}
			
			EodCameraEffectManager.Get.AttatchEffect(this);
			
			_Start = false;
		}
	}
	
		
	/// <summary>
	/// Takes the first move action in list order that has started since InitStart; its play flag is
	/// not cleared when it ends.
	/// </summary>
	public float GetActionLastDistance(float fDist) {
		float fLastDistance = fDist;
		
		foreach(var iter in lst_ActionMove) {
			if(iter.IsPlay()) {				
				fLastDistance = iter.GetLastPlayDistance();
				break;
			}
		}
		
		return fLastDistance;
	}
	
	public UnityEngine.Vector3 GetActionLastPos(UnityEngine.Vector3 vPos) {
		UnityEngine.Vector3 vLastPos = vPos;
		
		foreach(var iter in lst_ActionMove) {
			if(iter.IsPlay()) {				
				vLastPos = iter.GetLastPlayPosition();
				break;
			}
		}
		
		return vLastPos;
	}
	
	public float GetLastDistance() {
		return _LastDitance;
	}
	
	public UnityEngine.Vector3 GetLastPos() {
		return _LastPos;
	}
	
	#region Generated
    public static class GameObjectName {
        public const string MoveEvent = "MoveEvent";
        public const string RotateEvent = "RotateEvent";
    }
	
    public void FindBaseNodes() {
        moveEventRoot = transform.FindChild(GameObjectName.MoveEvent);
        // Both child nodes must exist; if either is missing, nothing is collected and the lists
        // stay empty.
        if(moveEventRoot == null) {
            return;
        }
        rotateEventRoot = transform.FindChild(GameObjectName.RotateEvent);
        if(rotateEventRoot == null) {
            return;
        }

        // Includes inactive components, in hierarchy order, which fixes the order that
        // SetStartMove and the lookups walk.
        moveEventRoot.GetComponentsInChildren<CameraActionBase>(true, lst_ActionMove);
		rotateEventRoot.GetComponentsInChildren<CameraActionBase>(true, lst_ActioneRotate);
		
		// Indices start at 1, counted separately for move and rotate actions.
		int nIndex = 1;
		
		foreach (var iter in lst_ActionMove) {
			iter.SetManager(this);
			iter.SetIndex(nIndex++);
		}
		
		nIndex = 1;
		
		foreach(var iter in lst_ActioneRotate) {
			iter.SetManager(this);
			iter.SetIndex(nIndex++);	
		}
    }
	#endregion
}
