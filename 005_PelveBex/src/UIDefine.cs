using UnityEngine;

public class CDayOfWeek
{
	public string	dayOfWeek = string.Empty;
	public bool		checkDayStopShow;
}

/// <summary>
/// Holds the password as plain text in memory.
/// </summary>
public class CUserAccount
{
	public string	strUserID = string.Empty;
	public string	strUserPassword = string.Empty;
}

public class CAutoLoginAccount
{
	public string	strUserID = string.Empty;
	public string	strAutoLoginNumber = string.Empty;
}

public class CLoginAccount
{
    public string	account = string.Empty;
	public string	serialCode = string.Empty;
    public int	relationType = -1;
}

public class CStagePlayData
{
	public int UserID;
	public int StageActNo;			// 게임 진행도 : 막
	public int StageNo;				// 게임 진행도 : 스테이지	
}

public class CAutoPlayState
{
    /// <summary>
    /// -1 is the default for each slot.
    /// </summary>
    public int bSlot_0 = -1;			// 자동 플레이 설정 Slot 0
    public int bSlot_1 = -1;			// 자동 플레이 설정 Slot 1
    public int bSlot_2 = -1;			// 자동 플레이 설정 Slot 2
    public int	bSlot_3 = -1;			// 자동 플레이 설정 Slot 3
    public int	bSlot_4 = -1;			// 자동 플레이 설정 Slot 4
}

public class CAutoConsumeState
{
    public int bSlot_0 = -1;			// 자동 플레이 설정 Slot 0
    public int bSlot_1 = -1;			// 자동 플레이 설정 Slot 1
    public int bSlot_2 = -1;			// 자동 플레이 설정 Slot 2
    public int	bSlot_3 = -1;   		// 자동 플레이 설정 Slot 3
    public int	bSlot_4 = -1;   		// 자동 플레이 설정 Slot 4
}

public class CSountState
{
	public bool	bBackgroundSound = true;	// 배경사운드 (On / Off)
	public bool bEffectSound = true;		// 효과음 (On / Off)
}

public class CStageConsumItemState
{
	public bool	bItem = false;
	public bool	bExp = false;
	public bool	bGold = false;
	public bool	bAutoSkill = false;
}

public class CTranscendencePartyPlayData
{
	public string game_server_ip;	//매칭 이후 게임 서버 IP
	public int game_server_port;	//매칭 이후 게임 서버포트
	public int party_no;	//파티 고유번호
	/// <summary>
	/// The comment says this key lets the game server check the ID that the party server passes on.
	/// </summary>
	public int auth_key;	//매칭서버 ->게임 서버에 전달       이 키를 이용해 파티서버 ->게임서버 ID를 체크한다.
	public string party_server_ip;	//매칭 이후 게임 서버 에이전트 서버 IP
	public int party_server_port;	//매칭 이후 게임 서버 에이전트 서버포트
	public string strPlayerName;

	public int m_nSceneRamdomIndex;
	public int m_nLastSelectTranscendenceStage = 0;
	public int m_nCurrentSelectedStageCode = 0;
	public int m_nTriggerIndex = 0;

	public int m_nServerIndex;
	public int m_nEntityKey = 1;
}

public class COccupationTeamData
{
	public string m_strName;
	public int m_nPartyNo;
	/// <summary>
	/// The comment lists 1 as raid leader, 2 as leader or party host's choice, and 3 as automatic
	/// placement.
	/// </summary>
	public int m_nTeamType;	// 진영 결정 타입 - 1 공격대장, 2 리더, 파티방장 선택 , 3 자동배치
	public int m_nTeam;
	public bool m_bPartyMaster;
	public int m_nEntityKey;
	public int m_nCurrentSelectedStageCode = 0;
	public int m_nServerIndex;
}


public class CPlayerLastLife
{
    public int nLastLife = 0;    
}

public class CMyLastReviveCount
{
    public int nReviveCount = 0;    
}

public class CTestCount
{
    public int nReviveCount = 0;
}

public class CGraphicQuality
{
    public int nQualityLevel = 0;    
    /// <summary>
    /// Despite the m_n prefix, this field is a bool.
    /// </summary>
    public bool m_nMemoryLowMode = false;
}

public class CSettingQualityMain
{
    public int m_nQualityLevel = 1;
    public bool m_bMemoryLowMode = true;
}

public class CLobbyUserCount
{
    public int m_nLobbyUserCount = 25;
}

public class CSettingQuality
{
    public bool m_bLayer0 = true;
	public bool m_bLayer1 = true;
	public bool m_bLayer2 = true;
	public bool m_bLayer3 = true;
	public bool m_bLayer4 = true;
	public bool m_bLayer5 = true;
	public bool m_bLayer6 = true;
	public bool m_bLayer7 = true;
	public bool m_bLayer8 = true;
	public bool m_bLayer9 = true;

	public int m_eFrameLevel;
	public int m_eScreenLevel;
	public int m_eShadowOnOff;
	public int m_eBloomOnOff;
	public int m_eLayerOnOff;
}

public class CCameraOptionInfo
{
	public int m_nCameraIndex = 0;
}

public class CNotice
{
	public int[]	items;
	public int[]	runestones;
	public int[]	servants;
}


//카메라 기능============================================================
//거리 변화 클래스
[System.Serializable]
public class CCameraDistanceData
{
	public bool		_UseMapDistance = false;	// 맵 초기 거리로 돌아가기.
	/// <summary>
	/// Private fields are not serialized by Unity, so _UseState is false again after loading; it is
	/// changed only through SetUsed.
	/// </summary>
	private bool	_UseState = false;			// 거리변화 사용중
	public float	_StartDelay;				// 딜레이 대기시간.
	public float	_TargetDistance;			// 적용 거리
	public float	_DistanceMoveTime;			// 사용 시간(Weight Type)
	public float	_WeightedRateTime;			// 가중치 시간
	
	public void SetUsed(bool bUsed)
	{
		_UseState = bUsed;
	}

	public bool IsUsed()
	{
		return _UseState;
	}
}


//원위치 제어 클래스
[System.Serializable]
public class CReturnCameraData
{
	public float	_OwnerPosReturnSpeed = 20.0f;	// 원위치 속도 (OwnerMove)

	public float	_MaxMaintainLength = 5;			// 원위치 유지 카메라 연출 트리거.
}


//포지션 변화 클래스
[System.Serializable]
public class CCameraFollowDistanceData
{
	public float	_TargetDistance;			// 적용 거리
	public float	_WeightedRateTime;			// 가중치 시간

	/// <summary>
	/// Private, so not shown in the inspector or serialized. Set it through SetStartDelay and
	/// SetDistancdeMoveTime.
	/// </summary>
	private float	_StartDelay;				// 딜레이 대기시간.
	private float	_DistanceMoveTime;			// 사용 시간(Weight Type)

	public float GetStartDelay()
	{
		return _StartDelay;
	}

	public void SetStartDelay(float fDelay)
	{
		_StartDelay = fDelay;
	}

	public float GetObjectDistanceMoveTime()
	{
		return _DistanceMoveTime;
	}

	public void SetDistancdeMoveTime(float fTime)
	{
		_DistanceMoveTime = fTime;
	}

}

//포지션 변화 클래스
[System.Serializable]
public class CCameraPositionData
{
	/// <summary>
	/// Private flags start false and are set only through the setters below.
	/// </summary>
	private bool						_UseState = false;			// 포지션변화 사용중

	public float						_MovingStartDelay;			// 딜레이 대기시간.
	
	public Vector3						_TargetPosition;			// 적용 좌표
	public CCameraFollowDistanceData	_CameraDistance;
	
	public float						_PositionMovingTime;		// 사용 시간(Weight Type)
	public float						_WeightedRateTime;			// 가중치 시간

	private bool						_UpdateMovingEnd = false;
	
	public void SetUsed(bool bUsed)
	{
		_UseState = bUsed;
	}

	public bool IsUsed()
	{
		return _UseState;
	}
	
	public void SetMoveEnd(bool bEnd)
	{
		_UpdateMovingEnd = bEnd;
	}

	public bool IsMoveEnd()
	{
		return _UpdateMovingEnd;
	}
}


[System.Serializable]
public class CRotateXData
{
	private bool				_UseState = false;			// 회전값 사용중

	public ERotateXDirection	_eRotateX;					// 회전방향

	public float				_RotateStartDelay;			// 딜레이 대기시간.
	
	public float				_WantedRotateAngleValue;		// 적용 값
	
	public float				_RotateionTime;				// 사용 시간(Weight Type)
	public float				_WeightedRateTime;			// 가중치 시간
	
	/// <summary>
	/// The end flag is separate from the used flag, so both must be reset when the rotation is used
	/// again.
	/// </summary>
	private bool				_UpdateRotateEnd = false;


	public void SetUsed(bool bUsed)
	{
		_UseState = bUsed;
	}

	public bool IsUsed()
	{
		return _UseState;
	}
	
	public void SetRotateEnd(bool bEnd)
	{
		_UpdateRotateEnd = bEnd;
	}

	public bool IsRotateEnd()
	{
		return _UpdateRotateEnd;
	}
}
//=======================================================================
