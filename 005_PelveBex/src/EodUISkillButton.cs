/*
 * Drives one skill slot button: it binds a Skill, shows its icon, stamina cost and cooldown, and
 * can act as a sub-skill button that slides and scales out to a given position and back. SetSkill
 * wires the skill in and refreshes the lock, cost label and cooldown display. SetEntity supplies
 * the parent button panel and player entity that stamina coloring, slot re-enabling and the
 * tutorial pause depend on. Each frame Update recolors the cost against current stamina, advances
 * the scale and move animations, counts down the sub-skill window, and redraws the cooldown cover.
 * ActiveUsable starts the animations, and SetSubButton opens the window that later sends the
 * button back.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;

public sealed class EodUISkillButton : MonoBehaviour
{
    //! property
    public EodEntity m_pMyEntity;
    public Transform m_MainTr;
    public GameObject m_ManaMng;
    public GameObject m_InactiveObject;
    public GameObject m_fxSubSkill;

    public UISprite skillLock;
    public UISprite coolTimeCover;
    public UILabel coolTimeLabel;

    //! Private Data
    private Skill connectedSkill;

    /// <summary>
    /// Index exposed through SlotIndex; _SlotIndex below is a separate field and is the one passed
    /// back to the parent panel.
    /// </summary>
    private int slotIndex;

    /// <summary>
    /// True while the cooldown cover and label are shown, so UpdateUI toggles their active state
    /// only on transitions instead of every frame.
    /// </summary>
    private bool CoolActive;

    //! Public Data
    //! Mana
    public UILabel m_LabelNeedMana;
    public int m_SkillIndex;
  



    /// <summary>
    /// Captured in Awake from the prefab layout; the return animation ends exactly on these values.
    /// </summary>
    private Vector3 _OriginalScale = Vector3.zero;
    private Vector3 _OriginalPos = Vector3.zero;
    /// <summary>
    /// _ActivePos is the slide target, _MoveDir the unit direction of the current slide.
    /// </summary>
    private Vector3 _ActivePos = Vector3.zero;
    private Vector3 _MoveDir = Vector3.zero;
    

    public EodUIGameButtons _Parent;


    public UISprite _BackGroundImage;
    public BoxCollider _BoxCollider;


    public int m_SkillType = (int)PelveBex.EvilOfDarkness.TableEnum.eSkillType.eGENERAL_SKILL;


    /// <summary>
    /// Set only when the connected skill costs stamina, enabling per-frame cost label coloring in
    /// UpdateManaState.
    /// </summary>
    private bool m_bManaStateCheck;     
    private float m_fMana; 
   
    private int _SlotIndex;
    /// <summary>
    /// The sub-skill window: while _SubSkillEndTimeCheck is true, _SubSkillEndTick accumulates
    /// frame time until it reaches _SubSkillEndTime seconds.
    /// </summary>
    private bool _SubSkillEndTimeCheck;
    private float _SubSkillEndTime;
    private float _SubSkillEndTick;

    /// <summary>
    /// _PlayMove and _PlayScale run the animations; the Active flags choose whether they head
    /// outward or back.
    /// </summary>
    private bool _PlayMove;
    private bool _ActiveMoveStart;
    private bool _PlayScale;
    private bool _ActiveScaleStart;

    private float _ScaleTick;
    /// <summary>
    /// _MoveLength is the full slide distance and _MoveCheck the distance covered so far.
    /// </summary>
    private float _MoveLength;
    private float _MoveCheck;

    public bool IsLock()
    {
        // A button without a lock sprite counts as unlocked.
        if( skillLock == null )
        {
            return false;
        }

        return skillLock.gameObject.activeSelf;
    }

    public bool IsSubButtonUsable()
    {
        return _SubSkillEndTimeCheck;
    }

    public void LockSillHide()
    {
        if (IsLock())
        {
            // The whole button object is deactivated, not just its lock sprite.
            transform.gameObject.active = false;
        }
    }

    public void ActiveFxSubSkill(bool bCheck)
    {
        if (m_fxSubSkill != null)
        {
            NGUITools.SetActive(m_fxSubSkill, bCheck);
        }
    }

    // set new skill button
    public Skill GetSkill()
    {
        return connectedSkill;
    }

    /// <summary>
    /// Order matters: overlays are cleared first, the icon is set only when both skill and icon
    /// exist, Init resets lock and cooldown widgets, SetNeedStamina fills the cost label, and
    /// UpdateUI redraws the cooldown at once. A null skill shows the lock and hides m_MainTr.
    /// </summary>
    public void SetSkill(Skill skill, UISprite skillIcon)
    {
        if (m_LabelNeedMana != null)
        {
            m_LabelNeedMana.text = string.Empty;
        }

        connectedSkill = skill;

        ActiveInactiveObject(false);
        ActiveFxSubSkill(false);
        ActiveManaMng(false);

        if( connectedSkill != null && skillIcon != null )
        { 
            SetItemImage(skillIcon);
        }

        Init();
        SetNeedStamina();
        UpdateUI();

        if( m_MainTr != null )
        {
            if (skill != null)
            {
                m_MainTr.gameObject.SetActive(true);
            }
            else
            {
                m_MainTr.gameObject.SetActive(false);
            }
        }
    }

    // Image
    void SetItemImage(UISprite skillIcon)
    {
        // The skill's icon image code picks an image row whose atlas name and sprite name are
        // applied; with no row the icon keeps its previous sprite.
        PelveBex.EvilOfDarkness.GameDatascript.Image itemImage = EodGameDatascriptManager.Get.ImageTable.GetData(connectedSkill.Data.iconImageCode);

        if (itemImage != null)
        {
            SetItemPathImage(itemImage.atlasName, itemImage.fileName, skillIcon);
        }
    }

    void SetItemPathImage(string filePath, string fileName, UISprite skillIcon)
    {
        skillIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
        skillIcon.spriteName = fileName;   
    }    

    public int SlotIndex
    {
        get { return slotIndex; }
        set { slotIndex = value; }
    }

    void Awake()
    {
        // Read before anything moves the button so later slides and shrinks have a fixed home.
        _OriginalPos = this.transform.localPosition;
        _OriginalScale = this.transform.localScale;

        SetActiveBG(false);
        SetActiveCollider(false);
    }

    public void SetEntity( EodUIGameButtons pParent, EodEntity pMyEntity )
    {
        _Parent = pParent;
        m_pMyEntity = pMyEntity;
    }

    // Use this for initialization
	void Start () 
    {
        // Mirrors Init for the first frame, except that it does not touch the mana group.
        if (connectedSkill != null)
        {
            if(skillLock != null)
            {
                skillLock.gameObject.SetActive(false);
            }

            if (coolTimeLabel != null)
            {
                coolTimeLabel.gameObject.SetActive(false);
            }

            if (coolTimeCover != null)
            {
                coolTimeCover.gameObject.SetActive(false);
            }
        }
        else
        {
            if(skillLock != null)
            {
                skillLock.gameObject.SetActive(true);
            }
        }

        CoolActive = false;
	}

    void Init()
    {
        if (connectedSkill != null)
        {
            if (skillLock != null)
            {
                skillLock.gameObject.SetActive(false);
                // The mana group is turned back on only when a lock sprite is assigned.
                ActiveManaMng(true);
            }

            if (coolTimeLabel != null)
            {
                coolTimeLabel.gameObject.SetActive(false);
            }

            if (coolTimeCover != null)
            {
                coolTimeCover.gameObject.SetActive(false);
            }
        }
        else
        {
            if (skillLock != null)
            {
                skillLock.gameObject.SetActive(true);
            }
        }

        CoolActive = false;
    }

    void SetActiveBG( bool bActive )
    {
        if (_BackGroundImage != null)
        {
            _BackGroundImage.gameObject.active = bActive;
        }
    }

    void SetActiveCollider(bool bActive)
    {
        if (_BoxCollider != null)
        {
            _BoxCollider.enabled = bActive;
        }
    }

    /// <summary>
    /// Starts both animations. Going out, the slide direction runs from the stored home to
    /// vObjectPos; going back, callers pass the current position so the slide covers the remaining
    /// distance home. For example, a home at (0,0,0) and a target at (300,0,0) gives a 300-unit
    /// slide that UpdateMove finishes in 0.5 seconds at 600 units per second.
    /// </summary>
    public void ActiveUsable( bool bFront, Vector3 vObjectPos )
    {
        _PlayMove = true;
        _PlayScale = true;

        if (bFront)
        {
            // Background and collider are live only while the button is out, so a retracted
            // sub-button cannot be pressed.
            SetActiveBG(true);
            SetActiveCollider(true);
            ActiveFxSubSkill(true);

            _ActiveMoveStart = true;
            _ActiveScaleStart = true;
            _ActivePos = vObjectPos;
            
            _MoveDir = _ActivePos - _OriginalPos;
            _MoveLength = _MoveDir.magnitude;
            _MoveCheck = 0;

            _MoveDir.Normalize();
        }
        else
        {
            SetActiveBG(false);
            SetActiveCollider(false);
            ActiveFxSubSkill(false);

            _ActiveMoveStart = false;
            _ActiveScaleStart = false;
            _MoveDir = _OriginalPos - vObjectPos;
            _MoveLength = _MoveDir.magnitude;
            _MoveCheck = 0;
            
            _MoveDir.Normalize();
        }
    }

    /// <summary>
    /// Looks up the stamina cost for the skill's level: general skills use level 1, others take the
    /// upgrade level from the selected character's follow-type skill info and stop early if there
    /// is none, leaving the label empty.
    /// </summary>
    void SetNeedStamina()
    {
        if (connectedSkill != null)
        {
            PelveBex.EvilOfDarkness.Data.SkillInfo info = null;
            int nSkillLevel = 1;

            if (connectedSkill.Data.skillType == PelveBex.EvilOfDarkness.TableEnum.eSkillType.eGENERAL_SKILL)
            {
                nSkillLevel = 1;
            }
            else
            {
                PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo  = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                info = EodDataManager.Get.GetFollowTypeCharacterSkillInfo(characterInfo, connectedSkill.Data.generalTypeCode);

                if (info == null)
                {
                    return;
                }

                nSkillLevel = (int)info.SkillUpgradeLv;
            }


            PelveBex.EvilOfDarkness.GameDatascript.SkillLevelUseData.LevelData useSkillLevelData = 
                EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(connectedSkill.Data.generalTypeCode,
                nSkillLevel);

            // A zero cost leaves the label empty and the stamina check off.
            if (useSkillLevelData.useStamina > 0 && m_LabelNeedMana != null)
            {

                m_LabelNeedMana.text = useSkillLevelData.useStamina.ToString();
                m_fMana = useSkillLevelData.useStamina;

                if (m_fMana > 0 )
                {
                    m_bManaStateCheck = true;
                }
            }
        }
    }

    void ActiveManaMng( bool bCheck )
    {
        if (m_ManaMng == null)
        {
            return;
        }

        NGUITools.SetActive( m_ManaMng, bCheck );
       
    }

    void ActiveInactiveObject( bool bCheck )
    {
        NGUITools.SetActive(m_InactiveObject, bCheck);
    }

    /// <summary>
    /// Returns early without a skill, its data or a living owner; only skills of the
    /// eCHARACTER_PEECULIARITY type hide the inactive overlay here.
    /// </summary>
    public void RefreshUseSkillAbleToMana()
    {

        if (connectedSkill == null || connectedSkill.Data == null)
        {
            return;
        }

        if (connectedSkill.Owner == null || connectedSkill.Owner.IsDead )
        {
            return;
        }

        if (connectedSkill.Data.skillType
            == PelveBex.EvilOfDarkness.TableEnum.eSkillType.eCHARACTER_PEECULIARITY)
        {
            ActiveInactiveObject(false);
        }
    }


    /// <summary>
    /// Opens a sub-skill window of fSubSkillButtonTime seconds tied to nSlotIndex; UpdateSubSkill
    /// closes it when time runs out, SetHideSubSkillButton when the button is pressed.
    /// </summary>
    public void SetSubButton( int nSlotIndex, float fSubSkillButtonTime )
    {
        _SlotIndex = nSlotIndex;
        _SubSkillEndTimeCheck = true;
        _SubSkillEndTime = fSubSkillButtonTime;
        _SubSkillEndTick = 0;
    }

    public void SetMainSkillUpdateSubTimeStop()
    {
        if (GetSkill() != null)
        {
            GetSkill().StopSubSkill();
        }
    }

    // do this only when the button is pressed        
    public void SetHideSubSkillButton()
    {
        _SubSkillEndTimeCheck = false;
        _SubSkillEndTime = 0;
        _SubSkillEndTick = 0;

        // Same three steps as the timeout path in UpdateSubSkill: slide back, re-enable the
        // parent's main slot, mark the sub-skill unusable on the owner. _Parent must have been set
        // by SetEntity.
        ActiveUsable(false, this.transform.localPosition);

        _Parent.SetActiveSkillButton(_SlotIndex, true);

        if (connectedSkill != null && connectedSkill.Owner != null)
        {
            connectedSkill.Owner.SetSubSkillUsable(connectedSkill.Data.generalTypeCode, false);
        }
    }

    private void UpdateSubSkill()
    {
        if (_SubSkillEndTimeCheck == true)
        {
            // Uses scaled frame time, so the window stops counting while Time.timeScale is 0.
            _SubSkillEndTick += Time.deltaTime;

            if (_SubSkillEndTick >= _SubSkillEndTime)
            {
                _SubSkillEndTimeCheck = false;
                _SubSkillEndTime = 0;
                _SubSkillEndTick = 0;
                ActiveUsable(false, this.transform.localPosition);

                _Parent.SetActiveSkillButton(_SlotIndex, true);

                if (connectedSkill != null && connectedSkill.Owner != null)
                {
                    connectedSkill.Owner.SetSubSkillUsable(connectedSkill.Data.generalTypeCode, false);
                }                
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Animations run before the sub-skill timer, so a timeout that starts the return slide
        // begins moving on the next frame.
        UpdateManaState();

        UpdateScale();
        UpdateMove();
        UpdateSubSkill();

        UpdateUI();
    }

    void UpdateManaState()
    {
        if (m_bManaStateCheck == false )
        {
            return;
        }

        if ( _Parent == null || m_pMyEntity == null || m_pMyEntity.IsDead )
        {
            return;
        }

        float curMana = m_pMyEntity.GetCombateAblility().Stamina;

        // For example, a cost of 30 with 20 stamina uses the parent's unusable color; 30 or more
        // stamina uses the usable color.
        if (m_fMana > curMana)
        {
            m_LabelNeedMana.color = _Parent.m_cNotUsableMana;
        }
        else
        {
            m_LabelNeedMana.color = _Parent.m_cUsableMana;
        }
    }

    void UpdateScale()
    {
        if (_PlayScale == false)
        {
            return;
        }

        // Ten scale units per second on x and y, with z left alone until the end. Going out from
        // 0.5, x reaches 1 after about 0.05 seconds and the scale snaps to (1,1,1).
        float fScale = Time.deltaTime * 10;

        Vector3 vScale = Vector3.zero;
        Vector3 vAp = Vector3.zero;
        vAp.x = fScale;
        vAp.y = fScale;
        vAp.z = 0;

        if (_ActiveScaleStart)
        {
            vScale = this.transform.localScale + vAp;
            if (vScale.x >= 1)
            {
                // end scale
                _PlayScale = false;

                vScale.x = 1.0f;
                vScale.y = 1.0f;
                vScale.z = 1.0f;
            }
        }
        else
        {            
            vScale = this.transform.localScale - vAp;

            // Shrinking stops at the home scale captured in Awake.
            if( vScale.x <= _OriginalScale.x )
            {
                _PlayScale = false;
                vScale = _OriginalScale;
            }
        }

        this.transform.localScale = vScale;
    }

    void UpdateMove()
    {
        if (_PlayMove == false)
        {
            return;
        }

        // 600 local units per second along the normalized direction; the distance actually stepped
        // is summed in _MoveCheck.
        Vector3 mdir = _MoveDir * Time.deltaTime * 600;
        Vector3 vPos = this.transform.localPosition + mdir;

        _MoveCheck += mdir.magnitude;

        if (_MoveCheck >= _MoveLength)
        {
            // When the parent flags the end of the main-skill tutorial, arrival ends the in-game
            // tutorial and pauses the game; with Time.timeScale at 0, Time.deltaTime is 0, so the
            // deltaTime-driven animations and timers here halt.
            if (_Parent.m_bMainSkillUseEndCheck)
            {
                _Parent.SetMainSkillEndTutorial(false);

                EodTutorialManager.Get.EndInGameTutorial();
                Time.timeScale = 0f;    // pause
                EodEntityManager.Get.PauseState = true;                
            }

            _PlayMove = false;
           
            // Snapping to the exact endpoint removes the overshoot of the last frame's step.
            if (_ActiveMoveStart)
            {
                vPos = _ActivePos;
            }
            else
            {
                vPos = _OriginalPos;
            }
        }

        this.transform.localPosition = vPos;
    }

    void UpdateUI()
    {
        if (connectedSkill == null)
        {
            return;
        }

        // Cooldown display is frozen while the last-monster camera is playing.
        if (EodCamera.Get.LastMonsterCameraPlaying)
            return;

        if (!connectedSkill.Usable)
        {

            if (CoolActive == false)
            {
                CoolActive = true;
                // Both cooldown widgets must be assigned whenever a skill is connected, as they
                // are used here without a null check.
                coolTimeLabel.gameObject.SetActive(true);
                coolTimeCover.gameObject.SetActive(true);
            }
            // Fraction of cooldown remaining drives the cover fill, and the label shows truncated
            // seconds; for example 7.6 of 10 seconds gives a fill of 0.76 and a label of 7.
            float remain = (connectedSkill.CooldownTime / connectedSkill.CooldownTimeMax);
            coolTimeCover.fillAmount = remain;
            coolTimeLabel.text = string.Format("{0}", (int)connectedSkill.CooldownTime);
        }
        else
        {
            if (CoolActive == true)
            {
                CoolActive = false;
                coolTimeLabel.gameObject.SetActive(false);
                coolTimeCover.gameObject.SetActive(false);
            }        
        }
    }
}
