/*
 * Backs one helper slot in the servant mini-info panel: it shows the helper's icon, level, HP and
 * summon cooldown, and summons or dismisses a supporter entity next to the player. InitServant
 * computes max HP from the servant's grade and level tables. OnClickServantCall asks the parent
 * panel to hide all helpers, builds the new entity, records it as the parent's last servant and
 * starts the cooldown. HideServant saves the live HP before releasing the entity so the next
 * summon restores it. In the multi-player Transcendence mode, creation, removal and an HP request
 * are also sent to the party client manager.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public class InGameServantButton : MonoBehaviour 
{
    EodUIServantMiniInfo   m_pParent;
	ServantInfo		       m_ServantInfo;

	public UITexture	   m_ServantSprite;
	public UISprite		   m_UseServantSprite;
	public UISprite		   m_SliderHP;
	public UILabel		   m_LabelHP;
    public UILabel         m_LabelMaxHP;
	public UILabel		   m_LabelCooTime;    
    public UILabel         m_LabelLevel;

	/// <summary>
	/// Entity currently summoned from this slot, or the last one released; its death state decides
	/// whether a repeat click is ignored.
	/// </summary>
	EodEntity              m_pServantEntity = null;
	int				       m_nIndex;

	bool			       m_bDead = false;

    /// <summary>
    /// HP carried between summons; set from the table max on first summon, from the server in
    /// InitNetLifeData, or from the live entity in HideServant.
    /// </summary>
    float                  m_fLastHP;
	float			       m_fMaxHP;
	
	/// <summary>
	/// m_fCoolTick counts down in seconds; m_nOldCoolTick holds its last whole-second value so the
	/// label is rewritten only when that changes.
	/// </summary>
	bool			       m_bCoolStart = false;
	int				       m_nOldCoolTick = 0;
	float			       m_fCoolTick = 0;

    /// <summary>
    /// First summon starts at full HP unless network life data arrived; later summons reuse the HP
    /// saved when the helper was hidden.
    /// </summary>
    bool                   m_bFirstCreate = true;
    int                    m_nLevel = 1;

    public bool IsDead
    {
        get
        {
            return m_bDead;
        }
        set
        {
            m_bDead = value;

            // Setting false only updates the flag; the cooldown label and in-use marker are
            // cleared only when marked dead.
            if (m_bDead)
            {
                m_LabelCooTime.text = string.Empty;
                NGUITools.SetActive(m_UseServantSprite.gameObject, false);
            }
        }
    }

	void Awake()
	{
		m_LabelHP.text = string.Empty;
        m_LabelMaxHP.text = string.Empty;
	}

	void Start()
	{
	}
	
    public bool IsParent()
	{
		if( m_pParent == null )
			return false;

		return true;
	}

    public void InitServant( EodUIServantMiniInfo pParent, ServantInfo pServantInfo, int nIndex)
	{
		m_pParent = pParent;
		m_ServantInfo = pServantInfo;
		m_nIndex = nIndex;

        SetImage();		
		NGUITools.SetActive(m_UseServantSprite.gameObject, false);

        PelveBex.EvilOfDarkness.GameDatascript.Servant ServantTable = EodGameDatascriptManager.Get.ServantTable.GetData(m_ServantInfo.GeneralTypeCode);
        // The level-up row is looked up with the servant row's own generalTypeCode; both rows must
        // exist.
        PelveBex.EvilOfDarkness.GameDatascript.ServantLevelUPStatus LevelupTable = EodGameDatascriptManager.Get.ServantLevelUPStatusTable.GetData(ServantTable.generalTypeCode);

        // Max HP combines the level-up HP improved by grade with the base HP, grade and level,
        // then is truncated to an int that fills both HP labels at start.
        float ImprovedValueByGrade = ServantInfo.ImprovedValueCalculator(LevelupTable.hp, pServantInfo.eGrade);
        int statusValue = (int)ServantInfo.GradeImprovedAbilityCalculator(pServantInfo.ServantData.hp, ImprovedValueByGrade, pServantInfo.eGrade, pServantInfo.Level);

        m_nLevel = pServantInfo.Level;

        m_fMaxHP = statusValue;
        m_LabelHP.text = statusValue.ToString();
        m_LabelMaxHP.text = statusValue.ToString();


        m_LabelCooTime.text = string.Empty;
        m_LabelLevel.text = "Lv." + pServantInfo.Level.ToString();


        //Net
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence )
        {
            EodEntity pMyEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
            // The request carries the player's entity key and this slot index.
            EodPartyClientManager.Get.SendNetRequestServantLifeinfo(pMyEntity._EntityKey, m_nIndex);
        }
    }


    /// <summary>
    /// Server life data replaces the first-summon full HP, so the next summon restores fLife.
    /// </summary>
    public void InitNetLifeData( float fLife )
    {
        m_fLastHP = fLife;
        m_bFirstCreate = false;
        m_LabelHP.text = ((int)fLife).ToString();
    }

    public void SetImage()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Servant servantTable = EodGameDatascriptManager.Get.ServantTable.GetData(m_ServantInfo.GeneralTypeCode);

        if (servantTable == null)
        {
            return;
        }

        PelveBex.EvilOfDarkness.GameDatascript.Image itemImage = EodGameDatascriptManager.Get.ImageTable.GetData(servantTable.iconImageCode);
        if (itemImage != null)
        {
            // Path is built from the image row's folder and file name under "GameData/".
            Texture tex = EodResourceManager.Get.LoadTexture("GameData/" + itemImage.filePath + itemImage.fileName);
            m_ServantSprite.mainTexture = tex;
        }
    }

	public void OnClickServantCall()
	{
		if( IsDead )
		{
			return;
		}

		EodEntity pMyEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();

		if(  pMyEntity == null || pMyEntity.IsDead )
		{
			return;
		}

		if( m_bCoolStart )
		{
			return;
		}

		// Clicking the slot whose helper is already out and alive does nothing; otherwise the
		// parent is asked to hide all helpers first.
		if( m_pParent.LastServant == m_nIndex && m_pServantEntity != null && m_pServantEntity.IsDead == false )
			return;

		m_pParent.HideServantAll();

		NGUITools.SetActive(m_UseServantSprite.gameObject, true);

		Servant ServantTable = EodGameDatascriptManager.Get.ServantTable.GetData(m_ServantInfo.GeneralTypeCode);

        m_pServantEntity = EntityBuilder.CreateMySupporter(pMyEntity, pMyEntity.Position,
            m_nLevel,  ServantTable, pMyEntity.ForceType, false);

        // ServantKey and the owner key tie the entity back to this slot and the player.
        m_pServantEntity.GetCombateAblility().ServantKey = m_nIndex;
        m_pServantEntity.m_pOwnerPlayerEntityKey = pMyEntity._EntityKey;

        m_pParent.LastServant = m_nIndex;
        m_pParent.GeneralTypeCode = m_ServantInfo.GeneralTypeCode;
        m_pParent.LastServantLevel = m_nLevel;
        m_pParent.LastServantEntity = m_pServantEntity;
        m_bCoolStart = true;

		// coolTime is in seconds, counted down in Update; m_nOldCoolTick resets so the first
		// whole-second change rewrites the label.
		m_fCoolTick = ServantTable.coolTime;
		m_nOldCoolTick = 0;     
 
        if( m_bFirstCreate )
        {
            m_bFirstCreate = false;
    		m_fLastHP = m_fMaxHP;
        }
        else
        {
            // Restores HP saved by HideServant or received from the server so swapping helpers does
            // not heal them.
            m_pServantEntity.GetCombateAblility().Life = m_fLastHP;
        }

        //Net
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            // The HP sent is the one just restored, or the table max on first summon.
            EodPartyClientManager.Get.SendNetServantCreate( pMyEntity._EntityKey, m_ServantInfo.GeneralTypeCode, m_pServantEntity._EntityKey,
                m_nIndex, m_pServantEntity.Position, m_nLevel, (int)pMyEntity.ForceType, m_fLastHP );
        }
    }

	public void HideServant()
	{
        // Only a live helper is dismissed; a dead one leaves the HP saved earlier untouched.
        if (m_pServantEntity != null && !m_pServantEntity.IsDead)
        {
            if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
            {
                EodEntity pMyEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
                // Removal is sent before the entity is released below.
                EodPartyClientManager.Get.SendNetServantRemove(pMyEntity._EntityKey, m_pServantEntity._EntityKey);
            }

            NGUITools.SetActive(m_UseServantSprite.gameObject, false);
            // Saved before release so the next summon from this slot restores it.
            m_fLastHP = m_pServantEntity.GetCombateAblility().Life;
            m_pServantEntity.RemoveServantEffect();
            m_pServantEntity.ReleaseEntity();
		}
	}

	public void SetHprate( float fHp, float fMaxHp )
	{
        int nHp = 0;
        int nMaxHp = 0;

        float fHpRate = 0.0f;

        // HP below 0 shows as 0 and the fill is capped at 1; for example 150 of 200 gives 0.75 and
        // 250 of 200 gives 1. With a max of 0 the fill stays 0 and the max label falls back to the
        // cached m_fMaxHP.
        if( fMaxHp != 0 )
		{
			if( fHp < 0 )
			{
				fHp = 0;				
			}

            fHpRate = fHp / fMaxHp;

            if (fHpRate > 1.0f)
            {
                fHpRate = 1.0f;
            }

            nHp = (int)fHp;
            nMaxHp = (int)fMaxHp;

            m_LabelHP.text = nHp.ToString();
            m_LabelMaxHP.text = nMaxHp.ToString();
		}
		else
		{
            nHp = (int)fHp;
            nMaxHp = (int)m_fMaxHP;
		}

        m_LabelHP.text = nHp.ToString();
        m_LabelMaxHP.text = nMaxHp.ToString();
        m_SliderHP.fillAmount = fHpRate;
	}
			
	void Update()
	{
		if( m_bCoolStart )
		{
			m_fCoolTick -= Time.deltaTime;
			if( m_fCoolTick <= 0 )
			{
				m_bCoolStart = false;
				m_fCoolTick = 0;
				m_nOldCoolTick = 0;
				m_LabelCooTime.text = string.Empty;
				return;
			}

			// The label shows whole seconds plus one: with 4.3 seconds left it reads 5, at 0.4 it
			// reads 1. A cooldown under one second never shows a number, as its whole part 0
			// already matches the reset m_nOldCoolTick.
			if( ( int )m_fCoolTick != m_nOldCoolTick )
			{
				m_nOldCoolTick = ( int )m_fCoolTick;
				m_LabelCooTime.text = ( m_nOldCoolTick + 1 ).ToString();
			}
		}
	}
}
