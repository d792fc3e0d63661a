using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Define;
using UnityEngine;
using System.Collections;

public sealed class EodEntityLobbyPlayerAIComponent : EodEntityBaseAIComponent
{
    private static eState[] firstStates = new eState[]
    {
		eState.Rest,
		eState.Roaming,
		eState.Go
    };
    
    private static eState[] possibleStates = new eState[]
    {
#if UNITY_IOS || UNITY_ANDROID || UNITY_EDITOR
	
		eState.Rest,
        eState.Roaming,
        eState.Go,
        eState.Disappear
#else
        eState.Rest,
        eState.Roaming,
        eState.Go
#endif
    };
    
    public EodEntityLobbyPlayerAIComponent()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        state = eState.None;
		SetFirstRandomState();
    }
    
    private void Start()
    {
        if (entity.ClassKind == EClassKind.None)
        {
            state = eState.None;
        }
        else
        {
            StartFSM();
        }
    }
    
    private void SetFirstRandomState()
    {
        int random = Random.Range(0, firstStates.Length);
        state = firstStates[random];
    }
    
	public void InitLobbyActive()
    {
        SetFirstRandomState();
		StartFSM ();
    }

	/// <summary>
	/// Sets the state of the random.
	/// </summary>
    private void SetRandomState()
    {
        int random = Random.Range(0, possibleStates.Length);
        
        state = possibleStates[random];
        
        if (state == eState.Disappear && entity.ClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Supporter)
        {
            state = eState.Rest;
        }
    }
    
	IEnumerator Rest()
    {
        float randDuration = Random.Range(7.0f, 13.0f);

        yield return new WaitForSeconds(randDuration);
            
        SetRandomState();
    }
   
	IEnumerator Roaming()
    {
        float duration = Random.Range(1.0f, 3.0f);
        float randValue = Random.Range(0.0f, 2.0f);
        
        bool isIdle = (randValue >= 0.5f) ? true : false;
        if (isIdle)
        {
            entity.Idle();
        }
        else
        {
            Vector3 randDirection = Random.onUnitSphere;
            randDirection.y = 0.0f;
            randDirection.Normalize();
            
            entity.Direction = randDirection;
            entity.Move();
        }
        
        yield return new WaitForSeconds(duration);
        
        entity.Idle();
        state = eState.Rest;
    }
    
	IEnumerator Go()
    {
        int randPoint = Random.Range(1, 25);
        EodWayPoint.eType placeType = (EodWayPoint.eType)randPoint;
        WayPointData wayPoint = EodPathManager.Get.GetWaypoint(placeType);

        // 네비게이터를 통해 목적지로 이동할 수 있는지 확인됐는지 확인.
        IsReachableDestination evt = IsReachableDestination.Create();
        evt.position = wayPoint.NowPosition;
        entity.SendEvent(evt);
        Vector3 destination = evt.destPosition;

        while (state == eState.Go)
        {
            if (wayPoint.IsArrived(entity.Position))
            {
                break;
            }
            
            entity.MoveToDestination(destination, null, true);
            
            yield return new WaitForSeconds(4.0f);
        }
        
        entity.Idle();
        state = eState.Rest;
    }

    IEnumerator Disappear()
    {
        yield return new WaitForSeconds(2.0f);

        entity.GetCombateAblility().GetGuardionStoneMng.ClearBombit();
        entity.GetCombateAblility().GetGuardionStoneMng = null;
        StopAllCoroutines();
    }

	/// <summary>
	/// None this instance.
	/// </summary>
	IEnumerator None()
	{
		yield return null;
	}
}
