/*
 * Runs a town NPC's idle, roaming and talking behaviour as a small state machine driven from
 * Update, and fires Animator transitions by setting parameters for one frame. Each On* method
 * records the new state and the previous pose in m_nChangeIdle, resets the play timer and clears
 * m_eOldState, so the next Update runs that state's entry. A Rest entry schedules
 * ProcessDelayIdle, which after the configured time picks the next idle, talk or walk. Moving
 * steps along a path from the scene map every frame. A player within 3 units interrupts this,
 * SetMyEntity must be called before Update does anything, and SetQuestState freezes the NPC.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Define;


/// <summary>
/// Inspector entry pairing an animation kind with a duration; the component's list of these says
/// which optional animations this NPC has and how long each lasts.
/// </summary>
[System.Serializable]
public class CTownNpcState
{
    public E_Animation m_eAnimation;
    /// <summary>
    /// Seconds copied into the component's m_fAnimationTime when this animation starts: for Idle
    /// and Idle_b it is the wait before ProcessDelayIdle chooses again, for Talk the time before
    /// returning to idle.
    /// </summary>
    public float m_fAnimationTime = 1f;

    public enum E_Animation
    {
        Idle,
        Idle_b,
        Run,
        Talk
    };
}

public class EodTownNpcAIComponent : MonoBehaviour
{
    /// <summary>
    /// Animator parameter names: the first four are bools and changeidle is an integer. The On*
    /// methods set them and a Release coroutine clears them one frame later, so they act as
    /// one-shot triggers.
    /// </summary>
    public static class NpcAnimationKey
    {
        public const string Idle = "idle";
        
        public const string Idle_b = "idle_b";

        public const string Run = "run";

        public const string Talk = "talk";

        public const string ChangeIdle = "changeidle";
    }

    public enum E_IState
    {
        None,
        Rest,
        Moving,
        Talk,
        Quest,
        Targeting,
    }

    /// <summary>
    /// Last state whose entry Update has handled; each On* method resets it to None so the switch
    /// in Update runs again for the new state.
    /// </summary>
    public E_IState m_eOldState;   
    /// <summary>
    /// Enables roaming to random points around the spawn position; Awake turns it off when
    /// m_fRoundRange is 0.
    /// </summary>
    public bool m_bUseRandomRound;
    /// <summary>
    /// Half-width of the square around the spawn position in which roaming targets are drawn on x
    /// and z; also the gizmo sphere radius.
    /// </summary>
    public float m_fRoundRange;
    public bool m_bUseGizmo;

    private Animator animator;
    /// <summary>
    /// Pose code of the last animation started: 1 idle, 2 idle_b, 3 walk, 4 talk, 0 before any. It
    /// is passed into the next On* call to choose the transition value.
    /// </summary>
    private int m_nChangeIdle;
    /// <summary>
    /// Seconds since the last On* call, grown each frame by Update_AnimationPlay;
    /// IsAnimationLowPlayTime checks it against 0.5 s.
    /// </summary>
    private float m_fAnimationPlaying;
    private bool m_bAnimationPlay;
    private bool m_bArrive;
    /// <summary>
    /// While true, Update skips player reactions and the Rest entry does not schedule the next
    /// decision.
    /// </summary>
    private bool m_bQuestStart;
    private EodEntity m_pMyEntity;

    public EodWayPoint.eType m_eWayPointType = EodWayPoint.eType.NPC_1;
    /// <summary>
    /// Run, Idle_b and Talk are chosen only when an entry for that kind exists in this list.
    /// </summary>
    public List<CTownNpcState> m_lstAnimation = new List<CTownNpcState>(); 
    /// <summary>
    /// World units per second used by Move.
    /// </summary>
    public float m_fMoveSpeed = 2.5f;
    public E_IState m_eState = E_IState.Rest;
    /// <summary>
    /// Duration taken from the current animation's entry; it keeps its previous value when the list
    /// has no entry for that kind, and starts at 1 s.
    /// </summary>
    private float m_fAnimationTime = 1f;

    /// <summary>
    /// True when a new roaming target must be picked. Update clears it when GetRandomMovePosition
    /// sets a target, and OnWalk, arrival, talk end and SetQuestState set it again.
    /// </summary>
    private bool m_bFirstArea = true;
    private bool m_bFirstAroundGet = true;
    /// <summary>
    /// True while the player has not triggered a reaction. It goes false when the player comes
    /// within 3 units and an idle or talk starts, and back to true once the player is farther than
    /// 3 units.
    /// </summary>
    private bool m_bFirstMyEntityInCheck = true;    

	/// <summary>
	/// Spawn position captured in Awake; centre of roaming and the fallback target when no land
	/// point is found.
	/// </summary>
	private Vector3 m_vecOriginaPos = Vector3.zero;
	private Vector3 m_vecNextPos = Vector3.zero;
    /// <summary>
    /// Latest nearby point from GetAroundPosition, exposed through AroundPosition.
    /// </summary>
    private Vector3 m_vecAroundPos = Vector3.zero;

    /// <summary>
    /// Path points from the scene map toward m_vecNextPos; Move heads for index 1 when there are
    /// two or more.
    /// </summary>
    private List<Vector3> m_lstNavy = new List<Vector3>();

	/// <summary>
	/// 마지막 랜덤좌표 찍은 위치
	/// </summary>
	/// <value>The around position.</value>
    public Vector3 AroundPosition
	{
		get
		{
            return m_vecAroundPos;
		}
	}
    private void Awake()
    {
        animator = GetComponent<Animator>();
        // Captured before anything moves the NPC, so roaming stays centred on where it was placed.
        m_vecOriginaPos = transform.position;

        m_lstNavy.Clear();

        //랜덤 경로 시 반경 거리 0이면 반경 계산 불가능.
        if (m_fRoundRange == 0)
        {
            m_bUseRandomRound = false;
        }
    }

    private void Start()
    {            
        // Without an Animator the first idle is never started, and Update also returns early.
        if (animator == null)
        {
            return;
        }

        // m_nChangeIdle is still 0 here, so OnIdle takes its default branch and pulses the idle
        // bool.
        OnIdle(m_nChangeIdle);
    }

    public void SetMyEntity(EodEntity pEntity)
    {
        m_pMyEntity = pEntity;
    }

    /// <summary>
    /// Entering quest mode stops the NPC where it stands; leaving it starts a fresh idle cycle.
    /// </summary>
    public void SetQuestState(bool bQuestState)
    {
        m_bQuestStart = bQuestState;
        m_bFirstArea = true;        

        if (bQuestState == true)
        {
            // Making the target the current position stops any roaming.
            m_vecNextPos = transform.position;
            // Cancels pending release, talk-end and delayed-idle coroutines before OnIdle starts
            // its own.
            StopAllCoroutines();
            OnIdle(m_nChangeIdle);

            // Overrides the Rest state that OnIdle just set, so Update never schedules
            // ProcessDelayIdle while the quest lasts.
            m_eState = E_IState.Quest;
            // Requires m_pMyEntity, because the point is picked on the player's side of the NPC.
            m_vecAroundPos = GetAroundPosition(transform.position, true);
        } else
        {
            m_bFirstAroundGet = false;
            // OnIdle leaves the state at Rest with m_eOldState None, so the next Update schedules
            // ProcessDelayIdle again.
            OnIdle(m_nChangeIdle);
        }
    }
    public void LookAtPlayer()
    {
        // Only the horizontal direction is kept, so the NPC turns without tilting.
        Vector3 vDir = m_pMyEntity.Position - transform.position;
        vDir.y = 0;
        vDir.Normalize();
        transform.forward = vDir;
    }

    /// <summary>
    /// Linear search of m_lstAnimation; a null or empty list means the animation is not available.
    /// </summary>
    private bool IsAnimation(CTownNpcState.E_Animation eAnimation)
    {
        bool bAnimation = false;

        if ( m_lstAnimation == null || m_lstAnimation.Count <= 0 )
        {
            return bAnimation;
        }

        foreach ( CTownNpcState pState in m_lstAnimation )
        {
            if ( pState.m_eAnimation == eAnimation )
            {
                bAnimation = true;
                break;
            }
        }

        return bAnimation;
    }
    
    /// <summary>
    /// Returns the first entry of the given kind, or null when none matches or the list is null or
    /// empty.
    /// </summary>
    private CTownNpcState GetTownNpcState(CTownNpcState.E_Animation eAnimation)
    {
        CTownNpcState pAnimation = null;

        if (m_lstAnimation == null || m_lstAnimation.Count <= 0)
        {
            return null;
        }

        foreach (CTownNpcState pState in m_lstAnimation)
        {
            if (pState.m_eAnimation == eAnimation)
            {
                pAnimation = pState;
                break;
            }
        }

        return pAnimation;
    }

    /// <summary>
    /// Allows a change when the NPC is already in the requested state or the current animation has
    /// played at least 0.5 s.
    /// </summary>
    private bool IsAnimationLowPlayTime(E_IState eChangeState )
    {
        if ( m_eState == eChangeState )
        {
            return true;
        }
        if (m_fAnimationPlaying >= 0.5f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// nChangIdle is the previous pose code and selects the transition. From idle (1) only the idle
    /// bool is cleared, from idle_b (2) changeidle becomes 1, from walk (3) it becomes 3 and from
    /// talk (4) it becomes 9. Any other value, such as 0 at start, pulses the idle bool. Every
    /// branch records pose 1.
    /// </summary>
    private void OnIdle(int nChangIdle = 0 )
    {
        m_eOldState = E_IState.None;
        m_eState = E_IState.Rest;

        m_fAnimationPlaying = 0f;

        CTownNpcState pIdle = GetTownNpcState(CTownNpcState.E_Animation.Idle);
        if ( pIdle != null )
        {
            m_fAnimationTime = pIdle.m_fAnimationTime;
        }        

        if ( nChangIdle == 1 )
        {
            m_nChangeIdle = 1;
            animator.SetBool(NpcAnimationKey.Idle, false);
        } 
        else if ( nChangIdle == 2 )
        {
            m_nChangeIdle = 1;
            animator.SetBool(NpcAnimationKey.Idle, false);
            animator.SetInteger(NpcAnimationKey.ChangeIdle, 1);

            StartCoroutine(ReleaseIdle());
        }
        else if ( nChangIdle == 3 )
        {
            m_nChangeIdle = 1;
            animator.SetBool(NpcAnimationKey.Idle, false);
            animator.SetInteger(NpcAnimationKey.ChangeIdle, 3);

            StartCoroutine(ReleaseIdle());
        }
        else if ( nChangIdle == 4 )
        {
            m_nChangeIdle = 1;
            animator.SetBool(NpcAnimationKey.Idle, false);
            animator.SetInteger(NpcAnimationKey.ChangeIdle, 9);

            StartCoroutine(ReleaseIdle());
        }
        else
        {
            m_nChangeIdle = 1;
            animator.SetBool(NpcAnimationKey.Idle, true);

            StartCoroutine(ReleaseIdle());
        }
    }

    /// <summary>
    /// Waits one frame so the Animator sees the values, then clears them so the transition fires
    /// once.
    /// </summary>
    private IEnumerator ReleaseIdle()
    {
        yield return null;
        animator.SetBool(NpcAnimationKey.Idle, false);
        animator.SetInteger(NpcAnimationKey.ChangeIdle, 0);
    }

    /// <summary>
    /// From idle changeidle becomes 2, from idle_b it is reset to 0, and from talk it becomes 10.
    /// Walk (3) and 0 take the default branch, which pulses the idle_b bool. Records pose 2.
    /// </summary>
    private void OnIdle_b(int nChangIdle = 0)
    {
        m_eOldState = E_IState.None;
        m_eState = E_IState.Rest;

        m_fAnimationPlaying = 0f;

        CTownNpcState pIdle_b = GetTownNpcState(CTownNpcState.E_Animation.Idle_b );
        if (pIdle_b != null)
        {
            m_fAnimationTime = pIdle_b.m_fAnimationTime;
        }

        if (nChangIdle == 1)
        {
            m_nChangeIdle = 2;
            animator.SetInteger(NpcAnimationKey.ChangeIdle, 2);

            StartCoroutine(ReleaseIdle_b());
        }
        else if ( nChangIdle == 2 )
        {
            m_nChangeIdle = 2;
            animator.SetBool(NpcAnimationKey.Idle_b, false);
            animator.SetInteger(NpcAnimationKey.ChangeIdle, 0);

            StartCoroutine(ReleaseIdle_b());
        }
        else if ( nChangIdle == 4 )
        {
            m_nChangeIdle = 2;

            animator.SetBool(NpcAnimationKey.Idle_b, false);
            animator.SetInteger(NpcAnimationKey.ChangeIdle, 10);

            StartCoroutine(ReleaseIdle_b());
        }
        else
        {
            m_nChangeIdle = 2;
            animator.SetBool(NpcAnimationKey.Idle_b, true);

            StartCoroutine(ReleaseIdle_b());
        }

    }
    private IEnumerator ReleaseIdle_b()
    {
        yield return null;
        animator.SetBool(NpcAnimationKey.Idle_b, false);
        animator.SetInteger(NpcAnimationKey.ChangeIdle, 0);
    }
    /// <summary>
    /// Sets m_bFirstArea so the Moving entry in Update picks a new roaming target. From idle
    /// changeidle is 4 and from idle_b it is 5; otherwise the run bool is pulsed. Records pose 3.
    /// </summary>
    private void OnWalk(int nChangIdle = 0)
    {
        m_eOldState = E_IState.None;
        m_eState = E_IState.Moving;

        m_fAnimationPlaying = 0f;

        m_bFirstArea = true;
        if ( nChangIdle == 1 )
        {
            m_nChangeIdle = 3;
            animator.SetBool(NpcAnimationKey.Run, false);
            animator.SetInteger(NpcAnimationKey.ChangeIdle, 4);

            StartCoroutine(ReleasenWalk());
        }
        else if ( nChangIdle == 2 )
        {
            m_nChangeIdle = 3;
            animator.SetBool(NpcAnimationKey.Run, false);
            animator.SetInteger(NpcAnimationKey.ChangeIdle, 5);

            StartCoroutine(ReleasenWalk());
        }
        else
        {
            m_nChangeIdle = 3;
            animator.SetBool(NpcAnimationKey.Run, true);

            StartCoroutine(ReleasenWalk());
        }
    }
    private IEnumerator ReleasenWalk()
    {
        yield return null;
        animator.SetBool(NpcAnimationKey.Run, false);
        animator.SetInteger(NpcAnimationKey.ChangeIdle, 0);
    }
    /// <summary>
    /// From idle, idle_b and walk changeidle becomes 6, 7 and 8. From talk only the talk bool is
    /// cleared and no release coroutine starts; otherwise the talk bool is pulsed. Records pose 4.
    /// </summary>
    private void OnTalk(int nChangIdle = 0)
    {
        m_eOldState = E_IState.None;
        m_eState = E_IState.Talk;

        m_fAnimationPlaying = 0f;

        CTownNpcState pTalk = GetTownNpcState(CTownNpcState.E_Animation.Talk);
        if (pTalk != null)
        {
            m_fAnimationTime = pTalk.m_fAnimationTime;
        }
        if (nChangIdle == 1)
        {
            m_nChangeIdle = 4;
            animator.SetBool(NpcAnimationKey.Talk, false);
            animator.SetInteger(NpcAnimationKey.ChangeIdle, 6);

            StartCoroutine(ReleasenTalk());
        }
        else if (nChangIdle == 2)
        {
            m_nChangeIdle = 4;
            animator.SetBool(NpcAnimationKey.Talk, false);
            animator.SetInteger(NpcAnimationKey.ChangeIdle, 7);

            StartCoroutine(ReleasenTalk());
        }
        else if (nChangIdle == 3)
        {
            m_nChangeIdle = 4;
            animator.SetBool(NpcAnimationKey.Talk, false);
            animator.SetInteger(NpcAnimationKey.ChangeIdle, 8);

            StartCoroutine(ReleasenTalk());
        }
        else if (nChangIdle == 4)
        {
            m_nChangeIdle = 4;
            animator.SetBool(NpcAnimationKey.Talk, false);
        }

        else
        {
            m_nChangeIdle = 4;
            animator.SetBool(NpcAnimationKey.Talk, true);

			StartCoroutine(ReleasenTalk());
        }

        // Talk ends on its own after the Talk entry's duration, or after the previous
        // m_fAnimationTime when there is no entry.
        StartCoroutine(TalkEndChangeIdel(m_fAnimationTime));
    }

    private IEnumerator ReleasenTalk()
    {
        yield return null;
        animator.SetBool(NpcAnimationKey.Talk, false);
        animator.SetInteger(NpcAnimationKey.ChangeIdle, 0);
    }

    private IEnumerator TalkEndChangeIdel( float fDelay )
    {
        yield return new WaitForSeconds(fDelay);
        m_bFirstArea = true;
        // With a zero delay the state stays Talk; only m_bFirstArea is reset.
        if (fDelay != 0f)
        {
            OnIdle(m_nChangeIdle);
        }

        yield return null;
    }

    /// <summary>
    /// Rolls 0 to 99 and returns Moving on values below 30 (about 30%), but only when a Run entry
    /// exists; otherwise Rest.
    /// </summary>
    private E_IState GetNextState()
    {
        E_IState eState = E_IState.Rest;

        int nRate = UnityEngine.Random.Range(0, 100);
        if (nRate < 30 && IsAnimation(CTownNpcState.E_Animation.Run))
        {
            eState = E_IState.Moving;
        }
        return eState;
    }

    /// <summary>
    /// 근처 랜덤한 위치 계산
    /// </summary>
    /// <param name="vMainPos">V main position.</param>
    private Vector3 GetAroundPosition(Vector3 vMainPos, bool bPlayerFront = false )
    {
		// Picks a land point 1.2 to 1.5 units from vMainPos on each of x and z. Normally both
		// signs are random; with bPlayerFront they follow the sign of the direction to the player,
		// and an axis where that direction is exactly 0 gets an offset within ±0.75.
		float fminDis = 1.2f;
		float fmaxDis = 1.5f;
        Vector3 vCaculPos = Vector3.zero;
		Vector3 vNavyPos = Vector3.zero;
		bool bFindPos = false;
		float fPosX = 0.0f;
		float fPosZ = 0.0f;
		float fTemPosY = 0.0f;
        int nTostep = 0;

        bool bXLeft = true;
        bool bZLeft = true;
        // Each sign is a 50/50 roll: values 0 to 4 out of 0 to 9 choose the negative side.
        if ( UnityEngine.Random.Range( 0, 10 ) < 5 )
        {
            bXLeft = false;
        }

        if (UnityEngine.Random.Range(0, 10 ) < 5 )
        {
            bZLeft = false;
        }

        int nSetX = 0;
        int nSetZ = 0;

        if (bPlayerFront == true)
        {
            Vector3 vDir = m_pMyEntity.Position - transform.position;
            vDir.Normalize();

            //방향벡터로 -방향인가 +방향인가 체크 
            if ( vDir.x < 0 )
            {
                nSetX = 0; //-
            }
            else if ( vDir.x > 0 )
            {
                nSetX = 1; //+
            }
            else
            {
                nSetX = 2;
            }

            if (vDir.z < 0)
            {
                nSetZ = 0;
            }
            else if (vDir.z > 0)
            {
                nSetZ = 1;
            }
            else
            {
                nSetZ = 2;
            }
        }
          
		while(!bFindPos)
		{
            // Caps the search at 100 tries so the loop ends even where no land is found, returning
            // vMainPos itself.
            if ( nTostep >= 100 )
            {
                vNavyPos = vMainPos;
                break;
            }

            if (bPlayerFront == false)
            {
                if (bXLeft == true)
                {
                    fPosX = UnityEngine.Random.Range(fminDis, fmaxDis);
                }
                else
                {
                    fPosX = UnityEngine.Random.Range(-fmaxDis, -fminDis);
                }

                if (bZLeft == true)
                {
                    fPosZ = UnityEngine.Random.Range(fminDis, fmaxDis);
                }
                else
                {
                    fPosZ = UnityEngine.Random.Range(-fmaxDis, -fminDis);
                }
            }
            else
            {
                if ( nSetX == 0 )
                {
                    fPosX = UnityEngine.Random.Range(-fminDis, -fmaxDis);
                }
                else if ( nSetX == 1 )
                {
                    fPosX = UnityEngine.Random.Range(fminDis, fmaxDis);
                }else
                {
                    fPosX = UnityEngine.Random.Range(-0.75f, 0.75f);
                }

                if ( nSetZ == 0 )
                {
                    fPosZ = UnityEngine.Random.Range(-fmaxDis, -fminDis);
                }
                else if ( nSetZ == 1 )
                {
                    fPosZ = UnityEngine.Random.Range(fminDis, fmaxDis);
                }
                else
                {
                    fPosZ = UnityEngine.Random.Range(-0.75f, 0.75f);
                }
            }

            fTemPosY = 0f;//기본 타겟을 최상단으로 둠. 왜냐하면 하단 체크에서 타일을 못찾을 경우 타겟으로 갈거가 타일에 빠짐.
			// Example: vMainPos (10, 0, 5) with offsets 1.3 and -1.4 gives the candidate (11.3, 0,
			// 3.6) before the land query.
			vNavyPos.x = vMainPos.x + fPosX;
			vNavyPos.z = vMainPos.z + fPosZ;
			vNavyPos.y = fTemPosY;

			// The candidate is accepted only when TryGetLandPosition returns true; it is passed by
			// ref, so the accepted value is whatever that call left in it.
			if(EodMap.TryGetLandPosition(ref vNavyPos))
			{
				bFindPos = true;
			}
			
            nTostep++;
            
		}
        vCaculPos = vNavyPos;
        return vCaculPos;
    }

    /// <summary>
    /// 근처 랜덤한 위치로 네비게이션을 이동. 
    /// </summary>
    private void GetRandomMovePosition()
    {
        // Offsets on x and z are drawn in ±m_fRoundRange around the spawn point. With range 4, a
        // draw of (3, -2) from spawn (0, 0, 0) gives (3, 0, -2) before the land query. After 100
        // failed tries the spawn point is used.
        Vector3 vCaculPos = Vector3.zero;
        Vector3 vNavyPos = Vector3.zero;
        bool bFindPos = false;
        float fPosX = 0.0f;
        float fPosZ = 0.0f;
        float fTemPosY = 0.0f;
        int nTostep = 0;

        while (!bFindPos)
        {
            if (nTostep >= 100)
            {
                vNavyPos = m_vecOriginaPos;
                break;
            }

            fPosX = UnityEngine.Random.Range(-m_fRoundRange, m_fRoundRange);
            fPosZ = UnityEngine.Random.Range(-m_fRoundRange, m_fRoundRange);

            fTemPosY = 0f;//기본 타겟을 최상단으로 둠. 왜냐하면 하단 체크에서 타일을 못찾을 경우 타겟으로 갈거가 타일에 빠짐.
            vNavyPos.x = m_vecOriginaPos.x + fPosX;
            vNavyPos.z = m_vecOriginaPos.z + fPosZ;
            vNavyPos.y = fTemPosY;

            if (EodMap.TryGetLandPosition(ref vNavyPos))
            {
                bFindPos = true;
            }

            nTostep++;

        }
        vCaculPos = vNavyPos;

        m_vecNextPos = vCaculPos;

        // With a map, the target is kept only if reachable, and the path comes from GetPath.
        // Otherwise the NPC targets its own position with an empty path, and UpdateMove returns it
        // to idle once the walk has played 0.5 s. Without a map the target is kept and the old
        // path stays.
        if (EodSceneManager.Get.CurrentScene.GetMap() != null)
        {
            if (EodSceneManager.Get.CurrentScene.GetMap().IsReachableDestination(transform.position, m_vecNextPos))
            {
                m_lstNavy = EodSceneManager.Get.CurrentScene.GetMap().GetPath();
            }
            else
            {
                m_vecNextPos = transform.position;
                m_lstNavy = new List<Vector3>();
            }
        }
    }

    /// <summary>
    /// Started once per Rest entry; after m_fAnimationTime seconds it chooses what comes next.
    /// </summary>
    private IEnumerator ProcessDelayIdle(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);                      

        // Cancels pending release coroutines and talk timers before a new animation starts its
        // own.
        StopAllCoroutines();

        // Player not reacted to: with roaming on, about 30% start a walk. Otherwise about 30% pick
        // idle_b when it is configured, but after idle_b (pose 2) the next choice is always idle.
        if ( m_bFirstMyEntityInCheck == true )
        {            
            if (m_bUseRandomRound == true && GetNextState() == E_IState.Moving)
            {
                OnWalk(m_nChangeIdle);
            }
            else if (m_nChangeIdle != 2)
            {
                int nChangeRate = UnityEngine.Random.Range(0, 100);

                if (nChangeRate < 30)
                {
                    if (IsAnimation(CTownNpcState.E_Animation.Idle_b))
                    {
                        OnIdle_b(m_nChangeIdle);
                    }
                    else
                    {
                        OnIdle(m_nChangeIdle);
                    }
                }
                else
                {
                    OnIdle(m_nChangeIdle);
                }
            }
            else
            {
                OnIdle(m_nChangeIdle);
            }
        }
        else if (fDelay != 0)
        {
            // Player nearby and a non-zero delay: about 30% talk when a Talk entry exists, else
            // idle. With a zero delay nothing new starts here.
            int nChangeRate = UnityEngine.Random.Range(0, 100);
            if (nChangeRate < 30)
            {
                if (IsAnimation(CTownNpcState.E_Animation.Talk))
                {
                    OnTalk(m_nChangeIdle);
                }
                else
                {
                    OnIdle(m_nChangeIdle);
                }
            }
            else
            {
                OnIdle(m_nChangeIdle);
            }
        }

        yield return null;
    }

    private void Update_AnimationPlay()
    {
        m_fAnimationPlaying += Time.deltaTime;
    }

    private void Update()
	{
        // Nothing runs until SetMyEntity has supplied the player entity.
        if (animator == null || m_pMyEntity == null )
        {
            return;
        }

        Update_AnimationPlay();

        if ( m_bQuestStart == false )
        {
            // Player reactions apply only in Rest, Moving and Talk.
            if (m_eState == E_IState.Moving || m_eState == E_IState.Rest || m_eState == E_IState.Talk)
            {
                Vector3 vDir = m_pMyEntity.Position - transform.position;

                //talk인데 무조건 바라보면 정신없어보임.
                if (vDir.magnitude <= 3f && m_eState != E_IState.Talk )
                {
                    LookAtPlayer();
                }

                // First approach within 3 units: a roll below 30 goes to idle, otherwise to talk
                // when configured, else idle. The roll repeats each frame until
                // IsAnimationLowPlayTime allows the change, which clears m_bFirstMyEntityInCheck
                // so it happens once per approach.
                if (vDir.magnitude <= 3f && m_bFirstMyEntityInCheck == true)
                {
                    int nChangeRate = UnityEngine.Random.Range(0, 100);

                    if (nChangeRate < 30)
                    {
                        if (IsAnimationLowPlayTime(E_IState.Rest))
                        {
                            // Setting the target to the current position stops roaming toward the
                            // old target.
                            m_vecNextPos = transform.position;
                            m_bFirstMyEntityInCheck = false;

                            StopAllCoroutines();

                            OnIdle(m_nChangeIdle);
                        }
                    }
                    else
                    {
                        if (IsAnimation(CTownNpcState.E_Animation.Talk))
                        {
                            if (IsAnimationLowPlayTime(E_IState.Talk))
                            {
                                m_vecNextPos = transform.position;
                                m_bFirstMyEntityInCheck = false;

                                StopAllCoroutines();

                                OnTalk(m_nChangeIdle);
                            }
                        }
                        else
                        {
                            if (IsAnimationLowPlayTime(E_IState.Rest))
                            {
                                m_vecNextPos = transform.position;
                                m_bFirstMyEntityInCheck = false;

                                StopAllCoroutines();

                                OnIdle(m_nChangeIdle);
                            }
                        }
                    }
                }
                else if (vDir.magnitude > 3f && m_bFirstMyEntityInCheck == false && m_eState != E_IState.Talk)
                {
                    // Player has left the 3-unit range after a reaction and the NPC is not
                    // talking: 50% idle, otherwise idle_b when configured. The flag is reset so
                    // the next approach reacts again.
                    int nChangeRate = UnityEngine.Random.Range(0, 100);
                    if (nChangeRate < 50)
                    {
                        if (IsAnimationLowPlayTime(E_IState.Rest))
                        {                            
                            m_bFirstMyEntityInCheck = true;

                            StopAllCoroutines();

                            OnIdle(m_nChangeIdle);
                        }
                    }
                    else
                    {
                        if (IsAnimation(CTownNpcState.E_Animation.Idle_b))
                        {
                            if (IsAnimationLowPlayTime(E_IState.Rest))
                            {
                                m_bFirstMyEntityInCheck = true;

                                StopAllCoroutines();

                                OnIdle_b(m_nChangeIdle);
                            }
                        }
                        else
                        {
                            if (IsAnimationLowPlayTime(E_IState.Rest))
                            {
                                m_bFirstMyEntityInCheck = true;

                                StopAllCoroutines();

                                OnIdle(m_nChangeIdle);
                            }
                        }
                    }
                }
            }
        }

        // Entries run only once per On* call for Rest, which records itself in m_eOldState; Moving
        // and Quest never do, so their cases run every frame.
        if (m_eState == m_eOldState)
        {
            return;
        }

        switch (m_eState)
        {
            case E_IState.Rest:
                m_eOldState = E_IState.Rest;
                if ( m_bQuestStart == false )
                {
                    // Schedules the next decision after the current animation's duration; skipped
                    // in quest mode.
                    StartCoroutine(ProcessDelayIdle(m_fAnimationTime));
                }
                break;

            case E_IState.Moving:
                // Recomputed every frame while moving, from the NPC's current position.
                m_vecAroundPos = GetAroundPosition(transform.position, false);

                if (m_bUseRandomRound == true)
                {
                    // One roaming target per walk; m_bFirstArea stays false until arrival or a new
                    // animation.
                    if (m_bFirstArea == true)
                    {
                        m_bFirstArea = false;
                        GetRandomMovePosition();
                    }                    
                }
                UpdateMove();
                break;

            case E_IState.Quest:
                
                break;

            default:
                break;
        }
	}

    /// <summary>
    /// Advances one frame along the path to m_vecNextPos, and does nothing until a roaming target
    /// is set.
    /// </summary>
    private void UpdateMove()
    {
        if ( m_bFirstArea == false )
        {
            Vector3 vDir = m_vecNextPos - transform.position;
            // Within 0.2 units the NPC counts as arrived and goes idle once the walk has played
            // 0.5 s; until then it stays in place.
            if (vDir.magnitude <= 0.2f)
            {
                if (IsAnimationLowPlayTime(E_IState.Rest))
                {
                    m_bFirstArea = true;
                    StopAllCoroutines();
                    OnIdle(m_nChangeIdle);
                }
            }
            else if (m_lstNavy.Count > 1)
            {
                // Move recomputes the path each time it reaches a point, so the list reflects the
                // current position.
                Move(m_lstNavy[1]);
            }
            else if (m_lstNavy.Count == 0)
            {
                // With an empty path the NPC is placed on the target at once.
                transform.position = m_vecNextPos;
            }
            else
            {
                // A single remaining point is snapped to when it is the target itself; otherwise
                // the NPC walks toward it.
                Vector3 vpos = m_lstNavy[0];
                if (vpos == m_vecNextPos)
                {
                    transform.position = m_vecNextPos;
                }
                else
                {
                    Move(vpos);
                }
            }
        }
    }

    /// <summary>
    /// Steps toward vTargetPos at m_fMoveSpeed: at 2.5 units/s and 0.02 s per frame the step is
    /// 0.05 units. A full step is placed with GetLandPosition; a step that would overshoot lands
    /// exactly on the point and asks the map for a fresh path to m_vecNextPos.
    /// </summary>
    private void Move(Vector3 vTargetPos)
    {
        Vector3 vPrevPos = transform.position;
        Vector3 vNextPos = vTargetPos;

        Vector3 vDir = vNextPos - transform.position;

        Vector3 vLength = vDir;
        vLength.Normalize();
        vLength = vLength * m_fMoveSpeed * Time.deltaTime;

        Vector3 lkPos = Vector3.zero;

        lkPos = transform.position + vLength;

        //도착지점보다 이전에 발걸음 인지최종지점
        if (vDir.magnitude >= vLength.magnitude)
        {
            lkPos = EodMap.GetLandPosition(lkPos);
            transform.position = lkPos;
        }
        else
        {
            transform.position = vNextPos;

            if (EodSceneManager.Get.CurrentScene.GetMap() != null)
            {
                if (EodSceneManager.Get.CurrentScene.GetMap().IsReachableDestination(transform.position, m_vecNextPos))
                {
                    m_lstNavy = EodSceneManager.Get.CurrentScene.GetMap().GetPath();
                }
            }


        }

        // Faces the horizontal direction actually moved; a zero move leaves the facing unchanged.
        Vector3 vMoveDir = transform.position - vPrevPos;
        vMoveDir.y = 0;
        vMoveDir.Normalize();

        if (vMoveDir.magnitude > 0)
        {
            transform.forward = vMoveDir;
        }
    }

    /// <summary>
    /// Editor gizmos: a translucent yellow wire sphere of radius m_fRoundRange around the spawn
    /// point, then each path point as a blue sphere, with the last one red.
    /// </summary>
    void OnDrawGizmos()
    {
        if (m_bUseGizmo == true)
        {
            Color color = Color.yellow;
            color.a = 0.4f;
            Gizmos.color = color;
            Gizmos.DrawWireSphere(m_vecOriginaPos, m_fRoundRange);

            int Pathcount = 0;
            foreach (Vector3 vs in m_lstNavy)
            {
                Pathcount++;
                Color poscolor = Color.blue;
                poscolor.a = 0.8f;
                Gizmos.color = poscolor;

                if (Pathcount == m_lstNavy.Count)
                {
                    Gizmos.color = Color.red;
                }

                Gizmos.DrawSphere(vs, 0.2f);
            }
        }
    }
}
