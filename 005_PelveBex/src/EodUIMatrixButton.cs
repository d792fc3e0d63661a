/*
 * Drives a "matrix" skill button that shows a stamina cost and a cooldown overlay. SetEntity links
 * it to its parent button set and owning entity. SetMatrix loads the icon, cost and cooldown from
 * a PlayerBaseStatus.Unit and resets state. CheckStartMatrixMode is the use gate: it starts the
 * cooldown only when the previous one has ended and the entity can pay the stamina. Every frame,
 * Update counts the cooldown down, draws the fill and seconds label, and colours the cost label
 * against current stamina. UpdateUI does nothing until SetMatrix has set _Start to true.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIMatrixButton : MonoBehaviour
{
    public EodUIGameButtons _Parent;
    public EodEntity m_pMyEntity;

    public GameObject m_ManaMng;
    public GameObject m_InactiveObject;
	
    public UISprite coolTimeCover;
    public UILabel coolTimeLabel;
	
    bool _Start = false;
    int slotIndex = 0;
	bool CoolActive = false;

    /// <summary>
    /// Shows the stamina cost, so the name's "mana" refers to stamina.
    /// </summary>
    public UILabel m_LabelNeedMana;

    float elapsedTime = 0f;
    float cooldownTime = 0f;
    /// <summary>
    /// cooldownTimeMax is the divisor for the cover fill; originalCooldownTimeMax is the configured
    /// base value.
    /// </summary>
    float cooldownTimeMax;
    float originalCooldownTimeMax;
    float _UseStamina;
    
    bool m_bManaStateCheck;
    float m_fMana;

    public bool Usable
    {
        get { return cooldownTime <= 0f ? true : false; }
    }

    public void SetEntity(EodUIGameButtons pParent, EodEntity pMyEntity)
    {
        _Parent = pParent;
        m_pMyEntity = pMyEntity;
    }

    public void SetMatrix(bool bFirstStart, PlayerBaseStatus.Unit playerBaseStatus, UITexture skillIcon)
    {
        m_LabelNeedMana.text = string.Empty;

        // _Start must be assigned before Init and SetNeedStamina, because both branch on it.
        _Start = bFirstStart;
        ActiveInactiveObject(false);

        int nIconImageCode = 0;

        // The icon code is fixed here, so the same image row is looked up on every call.
        SetItemImage(skillIcon, nIconImageCode);

        Init();

        SetNeedStamina(playerBaseStatus);

        elapsedTime = 0f;
        cooldownTime = 0f;
        cooldownTimeMax = playerBaseStatus.matrixCoolTime;
        originalCooldownTimeMax = playerBaseStatus.matrixCoolTime;
        _UseStamina = playerBaseStatus.matrixUseStm;

        UpdateUI();
    }

    void SetItemImage(UITexture skillIcon, int nIconCode)
    {
        // If the table has no row for the code, the icon texture is left unchanged.
        Image iconData = EodGameDatascriptManager.Get.ImageTable.GetData(nIconCode);
        if (iconData != null)
        {
            SetItemPathImage(iconData.filePath + iconData.fileName, skillIcon);
        }
        else
        {
        }
    }

    void SetItemPathImage(string filePathName, UITexture skillIcon)
    {
        // Paths from the image table are relative to the "GameData/" resource folder.
        string _StrFilePathName = "GameData/" + filePathName;
        Texture _pTextureIcon = EodResourceManager.Get.LoadTexture(_StrFilePathName);

        if (_pTextureIcon == null)
            return;

        skillIcon.mainTexture = _pTextureIcon;
    }

    public int SlotIndex
    {
        get { return slotIndex; }
        set { slotIndex = value; }
    }

    void Start()
    {
        if (coolTimeLabel != null)
			coolTimeLabel.gameObject.SetActive(false);
        if (coolTimeCover != null)
            coolTimeCover.gameObject.SetActive(false);
        CoolActive = false;
    }

    void Init()
    {
        // The cost panel is re-shown on every reset; SetNeedStamina may hide it again right after.
        ActiveManaMng(true);

        if (!_Start)
            return;

        if (coolTimeLabel != null)
            coolTimeLabel.gameObject.SetActive(false);
        if (coolTimeCover != null)
            coolTimeCover.gameObject.SetActive(false);
        CoolActive = false;
    }

    /// <summary>
    /// The reduction rate is fixed at 0, so the cooldown equals the base value. For example, a base
    /// of 30 gives 30*(1-0/100)=30. cooldownTimeMax is set to the same value, so the cover starts
    /// full.
    /// </summary>
    public bool CheckStartMatrixMode(EodEntity entity)
    {
        bool _Check = false;

        if (Usable && entity.GetCombateAblility().UseAbleStamina(_UseStamina))
        {
            float _CoolTimeTmp = originalCooldownTimeMax;
            float _CoolDownReductionRatePercent = 0.0f;

            cooldownTime = _CoolTimeTmp * (1.0f - _CoolDownReductionRatePercent / 100.0f);
            cooldownTimeMax = cooldownTime;

            _Check = true;
        }
        else
        {
        }

        return _Check;
    }

    void SetNeedStamina(PlayerBaseStatus.Unit playerBaseStatus)
    {
        m_LabelNeedMana.text = string.Empty;

        // A positive cost shows the label and turns on per-frame colour checks. A cost of zero or
        // less hides the cost panel. When _Start is false the label stays empty and
        // m_bManaStateCheck keeps its earlier value.
        if (_Start)
        {
            int _ITemp = playerBaseStatus.matrixUseStm;

            if (_ITemp > 0)
            {
                m_LabelNeedMana.text = _ITemp.ToString();
                m_fMana = _ITemp;
                m_bManaStateCheck = true;
            }
            else
            {
                ActiveManaMng(false);
            }
        }
    }

    void ActiveManaMng(bool bCheck)
    {
        NGUITools.SetActive(m_ManaMng, bCheck);
    }

    void ActiveInactiveObject(bool bCheck)
    {
        NGUITools.SetActive(m_InactiveObject, bCheck);
    }

    public void RefreshUseSkillAbleToMana()
    {
        if (!_Start)
            return;

        ActiveInactiveObject(false);
    }

	void Update ()
	{
        UpdateUI();
        UpdateManaState();
    }

    void UpdateManaState()
    {
        if (!m_bManaStateCheck)
            return;

        if (_Parent == null || m_pMyEntity == null || m_pMyEntity.IsDead)
            return;

        float _FCurrentStamina = m_pMyEntity.GetCombateAblility().Stamina;

        // A cost equal to current stamina counts as affordable. For example, cost 20 with stamina
        // 20 gets the usable colour.
        if (m_fMana > _FCurrentStamina)
        {
            m_LabelNeedMana.color = _Parent.m_cNotUsableMana;
        }
        else
        {
            m_LabelNeedMana.color = _Parent.m_cUsableMana;
        }
    }

    /// <summary>
    /// Counts down in real frame time and clamps at zero, so Usable turns true on the frame the
    /// cooldown ends.
    /// </summary>
    public void UpdateCooldownTime()
    {
        if (cooldownTime > 0f)
        {
            cooldownTime -= Time.deltaTime;

            if (cooldownTime <= 0f)
            {
                cooldownTime = 0f;
            }
        }
    }

    void UpdateUI()
    {
        if (!_Start)
        {
            return;
        }

        // Returning here also skips UpdateCooldownTime, so cooldowns pause while the last-monster
        // camera plays.
        if (EodCamera.Get.LastMonsterCameraPlaying) return;

        UpdateCooldownTime();

        if (!Usable)
        {
            // CoolActive makes the label and cover toggle only on state changes. Unlike Start,
            // there are no null checks here, so both must be assigned.
            if (!CoolActive) {
                CoolActive = true;
                coolTimeLabel.gameObject.SetActive(true);
                coolTimeCover.gameObject.SetActive(true);
            }
            // For example, 7.6 s left of 30 gives a fill of about 0.253, and the label shows 7
            // because the cast truncates.
            float tmp = cooldownTime / cooldownTimeMax;
            coolTimeCover.fillAmount = tmp;
            coolTimeLabel.text = string.Format("{0}", (int)cooldownTime);
        }
		else
		{
			if(CoolActive)
			{
				CoolActive = false;
				coolTimeLabel.gameObject.SetActive(false);
				coolTimeCover.gameObject.SetActive(false);
			}
        }
    }
}
