/*
 * Entry volume that sits under an EodTrigger. When entered it activates that trigger and hides
 * itself, and in the transcendence multiplayer mode it first reports the entry over the network.
 * Awake takes the owner from the parent and moves this object to the "Wall" layer. Start then
 * takes an index from the party client manager, copies it to the owner and hides the volume until
 * Activate(true) is called. The activated and firstIn flags decide whether an entry is handled;
 * NetActivateUsedState applies used states that come from the network.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;

public class EodTriggerChecker : MonoBehaviour
{
    private EodTrigger			owner;
    private Collider			triggerArea;
    private bool				activated;
    private bool firstIn = true;

    public int m_nTriggerIndex;

    public EodTrigger OwnerTrigger { get { return owner; } }

	public Color				gizmoColor = Color.white;

    public void Activate(bool bActive)
    {
        activated = bActive;
        gameObject.SetActive(bActive);
    }

    /// <summary>
    /// 0 hides the volume and clears the owner's state. 1 and 2 mark the volume as used but leave
    /// it visible, and 2 also makes the owner the scene's playing trigger. Any other value does
    /// nothing.
    /// </summary>
    public void NetActivateUsedState(int nState)
    {
        switch (nState)
        {
            case 0: // 실패
                activated = false;
                gameObject.SetActive(false);
                owner.UsedState = 0;
                break;
            case 1: // 잠시 사용중(내가 사용했을때)
                firstIn = false;
                activated = true;
                owner.UsedState = 1;
                break;
            case 2: // 재생중
                firstIn = false;
                activated = true;
                owner.UsedState = 2;
                EodSceneManager.Get.CurrentScene.SetPlayTrigger(owner);
                break;
        }
    }

    public void Deactivate()
    {
        activated = false;
    }

    void Awake()
    {
        // Depends on a parent transform that holds the owning EodTrigger.
        owner = transform.parent.GetComponent<EodTrigger>();
        gameObject.layer = LayerMask.NameToLayer("Wall");
    }

    void OnEnable()
    {
        // The collider is looked up and made a trigger on the first enable only, then kept.
        if (triggerArea == null)
        {
            triggerArea = GetComponent<Collider>();

            triggerArea.isTrigger = true;
        }
    }

    void Start()
    {
        m_nTriggerIndex = EodPartyClientManager.Get.GetTriggerKey();
        if(owner != null)
        {
            owner.m_nTriggerIndex = m_nTriggerIndex;
            owner.UsedState = 0;
        }
            
        Activate(false);
    }

    public bool IsFirstIn()
    {
        return firstIn;
    }

    /// <summary>
    /// Forwards only while armed and not yet entered.
    /// </summary>
    public void TeleportCrashCollider()
    {
        if (!activated) return;
        if (!firstIn) return;
        OnTriggerEnter();
    }

    /// <summary>
    /// nSendPacket 1 (the default, a local entry) sends the entry packet in transcendence mode. 0
    /// (an entry that came from the network) does not send it. 2 skips the camera focus and owner
    /// activation and only hides the volume. The packet is sent before the event-mode check below,
    /// so it goes out even when that check later returns.
    /// </summary>
    private void CheckOnTriggerEnter(int nSendPacket = 1)
    {
        if (!activated) return;
        if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            if(nSendPacket == 1)
            {
                EodPartyClientManager.Get.SendNetTriggerEnter(m_nTriggerIndex);
            }
        }
        // In these three event modes a repeat entry is ignored; in other modes the rest runs
        // again.
        if (EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.EVIL_BOSS_EVENT ||
            EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.BOSS_EVNET || 
            EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.RIFT_DUNGEON_EVENT)
        {
            if (!firstIn) return;
        }
        // The camera focus and fade only happen when the owner asks for them and the mode is not
        // 2.
        if(owner.useCameraEnterfocususe && nSendPacket != 2)
        {
            EodEntityManager.Get.SetCameraEnterFocus(true);
            EodSceneManager.Get.CurrentScene.SetFadeOutUI();
        }
        firstIn = false;
        activated = true;
        if (nSendPacket != 2)
        {
            owner.Activate();
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter()
    {
        CheckOnTriggerEnter();
    }

    public void NetTriggerEnter()
    {
        CheckOnTriggerEnter(0);
    }


    /// <summary>
    /// A unit cube is drawn through the transform's matrix, so its size comes from the transform's
    /// scale and not from the collider's size.
    /// </summary>
    void OnDrawGizmos()
	{
        if (triggerArea == null)
        {
            triggerArea = GetComponent<Collider>();
        }        

        if (triggerArea != null)
		{
			Gizmos.color    = gizmoColor;
		    Gizmos.matrix   = transform.localToWorldMatrix;
		    Gizmos.DrawCube(Vector3.zero, Vector3.one);
		}
    }
}
