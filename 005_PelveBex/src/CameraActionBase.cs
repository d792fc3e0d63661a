/// <summary>
/// Base state for one timed camera action that the manager drives each frame. The manager assigns
/// itself and a 1-based index, then calls InitFirst to reset run state, then calls UpdateAction
/// until the action is marked ended. Subclasses measure _DeltaTime against _StartTime and _EndTime
/// and resolve _Target through CheckTarget. They also record a last distance and look-at position
/// that the next action can continue from.
/// </summary>
public class CameraActionBase : UnityEngine.MonoBehaviour {
	protected CameraEventManager _Mng;
	private int _Index;
	protected ECameraAction eAction;
	
	public EAttatchObject eAttatchObject = EAttatchObject.eOwner;
	
	public float _StartTime;
	public float _EndTime;
	
	protected float _DeltaTime;
	
	protected bool _FirstStart = true;
	protected bool _Play;	
	private UnityEngine.Vector3 _LastPlayPosition = UnityEngine.Vector3.zero; 	
	protected EodEntity _Target; 
	private float _LastPlayDistance;
	private bool _EndState = true;
	
	protected float _PlayerAniSpeedPer = 1.0f;
	
	public virtual void InitFirst() {
		// Needs the manager and its camera already set, or this call throws. The camera's
		// animation speed factor scales all later action timing.
		_PlayerAniSpeedPer = _Mng.GetCamera().GetMyEntityAniSpeed();
		_FirstStart = true;
		_DeltaTime = 0;
		_Play = false;
		_Target = null;
		_LastPlayDistance = 0;
		_LastPlayPosition = UnityEngine.Vector3.zero;		
		_EndState = false;
	}
	
	public void SetEnd() {
		_EndState = true;	
	}
	
	public bool IsEnd() {
		return _EndState;
	}
	
	private void Start()
    {
	}
	
	public virtual void UpdateAction() {
		
	}
	
	public void SetManager(CameraEventManager pManager) {
		_Mng = pManager;
	}
	
	public void SetIndex(int nIndex) {
		_Index = nIndex;
	}	
	
	public bool IsPlay() {
		return _Play;
	}
	
	
	public int GetIndex() {
		return _Index;
	}
	
	public ECameraAction GetAction() {
		return eAction;
	}
	
	private void GetMyEntity() {
		if(_Target == null) {
			_Target = EodSceneManager.Get.CurrentScene.GetMyEntity();
			if(_Target == null) {
				_Target = EodEntityManager.Get.MyEntity;
			}
		}
	}
	
	public void CheckTarget() {
		// Only fills an empty target, so a target set earlier stays until InitFirst clears it.
		// Enum values other than the three handled leave it null, and eEnemy stays null when the
		// own entity cannot be found.
		if(_Target == null) {
			switch (eAttatchObject) {
			case EAttatchObject.eOwner:
			case EAttatchObject.eOwnerForwardDirect:
				GetMyEntity();
				break;
			case EAttatchObject.eEnemy:
				GetMyEntity();
				if (_Target != null) {
					_Target = EodEntityManager.Get.GetNearestEnemy(_Target, 0);					
				}
				break;
			}
		}
	}
	
	public void SetLastPlayDistance(float fLastDistance) {
		_LastPlayDistance = fLastDistance;
	}
	
	public float GetLastPlayDistance() {
		return _LastPlayDistance;
	}
	
	public void SetLastPlayPosition(UnityEngine.Vector3 vPosition) {
		_LastPlayPosition = vPosition;
	}
	
	public UnityEngine.Vector3 GetLastPlayPosition() {
		return _LastPlayPosition;
	}
	
}
