/*
 * Drives the in-game panel of up to three servant slots for the selected character. When the panel
 * becomes visible, it reads that character's equipped servants and sorts them by equip index. It
 * then places the slot objects on three anchor positions, shows one slot per servant, and forces
 * the first slot to be called. After setup, callers address slots by index 0 to 2 to report
 * damage, network life values or death. A death hides every servant and calls the next living slot
 * in a fixed rotation. The last-summoned servant state is exposed through properties, and each
 * slot receives this component in InitServant.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;

public class EodUIServantMiniInfo : EodUIBase
{
	public GameObject		m_AnchorTopLeft;

	//첫번째에 있는 서번트
	public GameObject		m_ServantObject1;
	public GameObject		m_ServantObject2;
	public GameObject		m_ServantObject3;

	//본캐릭터를 본으로 둔 포지션
	public GameObject		m_Position1;
	public GameObject		m_Position2;
	public GameObject		m_Position3;

	//체력과 포션 아이템을 소유하고 있는 스크립트
	public InGameServantButton m_InGameServant1;
	public InGameServantButton m_InGameServant2;
	public InGameServantButton m_InGameServant3;

	/// <summary>
	/// A value of -1 means no servant is currently summoned, and HideServantAll restores this
	/// value.
	/// </summary>
	private int				m_nLastCreateSevent = -1;
	private int				m_nGeneralTypeCode = 0;
	private int             m_nServantLevel = 1;

	private EodEntity 		m_pLastServantEntity = null;

	// 마지막으로 어떤 서번트를 소환했었는지
	public int LastServant		{ get{return m_nLastCreateSevent;}	set{m_nLastCreateSevent = value;} }
	// 현 캐릭터의 진화 상태 코드 반환
	public int GeneralTypeCode	{ get{return m_nGeneralTypeCode;}	set{m_nGeneralTypeCode = value;} }
	// 마지막으로 어떤 레벨의 서번트를 소환했었는지
	public int LastServantLevel	{ get{return m_nServantLevel;}		set{m_nServantLevel = value;} }
	// 현재 소환 되어 있는 서번트
	public EodEntity LastServantEntity	{ get{return m_pLastServantEntity;}		set{m_pLastServantEntity = value;} }

	/// <summary>
	/// Starts with all three slots hidden, so only the slots filled by CreateServantUIInfo appear.
	/// </summary>
	void Awake()
	{
		NGUITools.SetActive ( m_ServantObject1 , false );
		NGUITools.SetActive ( m_ServantObject2 , false );
		NGUITools.SetActive ( m_ServantObject3 , false );
	}

	// 보여지게 될 때 작동
	public override void SetVisible ( bool visible )
	{
		base.SetVisible ( visible );

		// Rebuilds the slots on every show, not just the first one.
		if( visible )
		{
			Initialize();
		}
	}

	public void Initialize()
	{
		CreateServantUIInfo();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	public void CreateServantUIInfo()
	{		
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo ( EodDataManager.Get.SelectCharacterID );

		// Without character info for the selected ID, the panel is left exactly as it was.
		if ( characterInfo == null )
			return;

		int nIndex = 0;
		List<ServantInfo> listEquipServants = characterInfo.GetEquipServants();

		// 장착 순서대로 정렬
		listEquipServants.Sort ( (ServantInfo s1, ServantInfo s2) => { return s1.EquipIndex.CompareTo(s2.EquipIndex); } );

		
		if(listEquipServants.Count > 0)
		{
			// With one servant, slot 1 is centred on Position2. With two, the slots take Position2
			// and Position3. With three, all positions are filled in order.
			switch(listEquipServants.Count)
			{
			case 1:
				m_ServantObject1.transform.localPosition = m_Position2.transform.localPosition;
				break;
			case 2:
				m_ServantObject1.transform.localPosition = m_Position2.transform.localPosition;
				m_ServantObject2.transform.localPosition = m_Position3.transform.localPosition;
				break;
			case 3:
				m_ServantObject1.transform.localPosition = m_Position1.transform.localPosition;
				m_ServantObject2.transform.localPosition = m_Position2.transform.localPosition;
				m_ServantObject3.transform.localPosition = m_Position3.transform.localPosition;
				break;
			default:
				// 4개 이상 장착 불가
				m_ServantObject1.transform.localPosition = m_Position1.transform.localPosition;
				m_ServantObject2.transform.localPosition = m_Position2.transform.localPosition;
				m_ServantObject3.transform.localPosition = m_Position2.transform.localPosition;
				break;
			}
		}

		foreach ( ServantInfo servantInfo in listEquipServants )
		{
			if(nIndex == 0)
			{
				// 시야에 보여진다
				NGUITools.SetActive(m_ServantObject1 , true);
				// 캐릭터 서번트 정보 넣어주기
				m_InGameServant1.InitServant ( this , servantInfo , 0 );
				// 첫번째 서번트는 강제로 호출하기
				m_InGameServant1.OnClickServantCall ();
			}
			else if(nIndex == 1)
			{
				// 시야에 보여진다
				NGUITools.SetActive(m_ServantObject2 , true);
				// 캐릭터 서번트 정보 넣어주기
				m_InGameServant2.InitServant ( this , servantInfo , 1 );
			}
			else if(nIndex == 2)
			{
				// 시야에 보여진다
				NGUITools.SetActive(m_ServantObject3 , true);
				// 캐릭터 서번트 정보 넣어주기
				m_InGameServant3.InitServant ( this , servantInfo , 2 );
			}

			++nIndex;
		}
	}

	public void HideServantAll()
	{
		// Summon state is cleared before the slots are hidden, and only slots that are currently
		// shown are asked to hide.
		m_nLastCreateSevent = -1;
		m_pLastServantEntity = null;

		if(m_ServantObject1.active)
		{
			m_InGameServant1.HideServant ();
		}
		if(m_ServantObject2.active)
		{
			m_InGameServant2.HideServant ();
		}
		if(m_ServantObject3.active)
		{
			m_InGameServant3.HideServant ();
		}
	}

	public void DeadServant(int nIndex)
	{
		// Everything is hidden first, so a slot that later takes over is called from a cleared
		// state.
		HideServantAll();

		// Replacement order is the next slot, then the one after. For example, if slot 1 dies,
		// slot 2 is tried and then slot 0. A candidate must be non-null, have IsParent true and
		// not be dead. An index outside 0 to 2 still hides all servants but marks nothing.
		switch(nIndex)
		{
		case 0:
			if(m_ServantObject1.active)
			{
				m_InGameServant1.HideServant ();
				m_InGameServant1.IsDead = true;
				m_InGameServant1.SetHprate(0 , 0);

				if(m_InGameServant2 != null && m_InGameServant2.IsParent () && !m_InGameServant2.IsDead )
				{
					m_InGameServant2.OnClickServantCall ();
				}
				else if(m_InGameServant3 != null && m_InGameServant3.IsParent () && !m_InGameServant3.IsDead )
				{
					m_InGameServant3.OnClickServantCall ();
				}
			}
			break;
		case 1:
			if(m_ServantObject2.active)
			{
				m_InGameServant2.HideServant ();
				m_InGameServant2.IsDead = true;
				m_InGameServant2.SetHprate(0 , 0);

				if(m_InGameServant3 != null && m_InGameServant3.IsParent () && !m_InGameServant3.IsDead )
				{
					m_InGameServant3.OnClickServantCall ();
				}
				else if(m_InGameServant1 != null && m_InGameServant1.IsParent () && !m_InGameServant1.IsDead )
				{
					m_InGameServant1.OnClickServantCall ();
				}
			}
			break;
		case 2:
			if(m_ServantObject3.active)
			{
				m_InGameServant3.HideServant ();
				m_InGameServant3.IsDead = true;
				m_InGameServant3.SetHprate(0 , 0);

				if(m_InGameServant1 != null && m_InGameServant1.IsParent () && !m_InGameServant1.IsDead )
				{
					m_InGameServant1.OnClickServantCall ();
				}
				else if(m_InGameServant2 != null && m_InGameServant2.IsParent () && !m_InGameServant2.IsDead )
				{
					m_InGameServant2.OnClickServantCall ();
				}
			}
			break;
		}

	}


	/// <summary>
	/// Only an exact life of 0 marks the slot dead and zeroes its bar. Unlike DeadServant, nothing
	/// is hidden here and no other slot is called.
	/// </summary>
	public void SetLifeInfoNetData(int nIndex , float fLife)
	{
		switch(nIndex)
		{
		case 0:
			if(m_ServantObject1.active)
			{
				if(fLife == 0)
				{
					m_InGameServant1.IsDead = true;
					m_InGameServant1.SetHprate(0,0);
				}
				else
				{
					// A nonzero life is passed on unchanged, even if it is negative.
					m_InGameServant1.InitNetLifeData(fLife);
				}
			}
			break;
		case 1:
			if(m_ServantObject2.active)
			{
				if(fLife == 0)
				{
					m_InGameServant2.IsDead = true;
					m_InGameServant2.SetHprate(0,0);
				}
				else
				{
					m_InGameServant2.InitNetLifeData(fLife);
				}
			}
			break;
		case 2:
			if(m_ServantObject3.active)
			{
				if(fLife == 0)
				{
					m_InGameServant3.IsDead = true;
					m_InGameServant3.SetHprate(0,0);
				}
				else
				{
					m_InGameServant3.InitNetLifeData(fLife);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Updates the HP bar only for a shown slot. An index outside 0 to 2 does nothing.
	/// </summary>
	public void SetDamageUI(int nIndex , float fHP , float fMaxHP)
	{
		switch(nIndex)
		{
		case 0:
			if(m_ServantObject1.active)
			{
				m_InGameServant1.SetHprate(fHP,fMaxHP);
			}
			break;
		case 1:
			if(m_ServantObject2.active)
			{
				m_InGameServant2.SetHprate(fHP,fMaxHP);
			}
			break;
		case 2:
			if(m_ServantObject3.active)
			{
				m_InGameServant3.SetHprate(fHP,fMaxHP);
			}
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
