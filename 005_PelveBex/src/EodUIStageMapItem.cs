/*
 * Draws one node on the stage map: the lock icon, star grade, the act-stage label, the clear
 * sprite and up to four child effects. SetStageState is the entry point. It stores the dungeon
 * type, looks up this node's StageInfo for the selected character using m_NowAct and m_NowStage,
 * and then runs the update steps in a fixed order. Each child effect has one owning field, a
 * Delete method that destroys it and nulls the field, and a Create method that deletes first and
 * so never leaves two copies. The class also reads the last-played stage record for character
 * slots 0 to 5.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using System.Diagnostics;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIStageMapItem : MonoBehaviour
{
    /// <summary>
    /// Parent for the play, next-open and bonus effects. SetLastStage resets it on every refresh
    /// and starts it only when this node is the furthest open stage.
    /// </summary>
    public EodUIStageTween m_StageTween;

    /// <summary>
    /// The current play-stage effect, or null. Only CreateEodUIPlayStageFX sets it, and
    /// DeletePalyStageFX clears it.
    /// </summary>
    private EodUIPlayStageFX m_PlayStageFX;

    /// <summary>
    /// The current next-open effect, or null. It is managed by CreateEodUINextOpenStageFX and
    /// DeleteNextOpenStageFX.
    /// </summary>
    private EodUINextOpenStageFX m_NextOpenStageFX;

    /// <summary>
    /// The current bonus marker, or null. It is managed by CreateEodUIStageBonus and
    /// DeleteEodUIStageBonus.
    /// </summary>
    private EodUIStageBonus m_StageBonus;

    /// <summary>
    /// The current quest notice, or null. It is managed by CreateEodUIQuestStageNotice and
    /// DeleteEodUIQuestStageNotice.
    /// </summary>
    private EodUIQuestStageNotice m_QuestStageNotice;

    public GameObject m_SpriteStageClear;

    /// <summary>
    /// UpdateStageStarGrade shows the first clearGrade entries of this array, so clearGrade must
    /// not exceed its length.
    /// </summary>
    public GameObject[] starGrade;

    public UISprite stageLockSprite;

    public UILabel labelStageNo;

    /// <summary>
    /// Set by SetStageState and null until a lookup succeeds. The Update and Set methods read it
    /// without a null check, so they are only valid after SetStageState found a stage.
    /// </summary>
    public StageInfo stageInfo;

    /// <summary>
    /// Act and stage of this node. They must be set before SetStageState, because GetStageInfo
    /// builds its lookup index from them.
    /// </summary>
    public int m_NowAct;

    public int m_NowStage;

    /// <summary>
    /// Picks the Normal or Elite tables in every switch. Any other value matches no case, so
    /// lookups return null and no effects are created.
    /// </summary>
    private PelveBex.EvilOfDarkness.TableEnum.eDungeonType dungeonType_e;

    private void Start()
    {
    }

    /// <summary>
    /// Object.Destroy takes effect at the end of the frame, so the field is nulled right away; a
    /// Create call in the same frame then will not touch the old instance.
    /// </summary>
    public void DeletePalyStageFX()
    {
        if (m_PlayStageFX != null)
        {
            Object.Destroy(m_PlayStageFX.gameObject);
        }
        m_PlayStageFX = null;
    }

    public void DeleteNextOpenStageFX()
    {
        if (m_NextOpenStageFX != null)
        {
            Object.Destroy(m_NextOpenStageFX.gameObject);
        }
        m_NextOpenStageFX = null;
    }

    public void DeleteEodUIStageBonus()
    {
        if (m_StageBonus != null)
        {
            Object.Destroy(m_StageBonus.gameObject);
        }
        m_StageBonus = null;
    }

    public void DeleteEodUIQuestStageNotice()
    {
        if (m_QuestStageNotice != null)
        {
            Object.Destroy(m_QuestStageNotice.gameObject);
        }
        m_QuestStageNotice = null;
    }

    /// <summary>
    /// Builds the prefab through CreateSubUI and returns silently if it is null, leaving the field
    /// null. It then instantiates the prefab under m_StageTween, passes act and stage, and resets
    /// the local transform so the effect sits on the tween's origin.
    /// </summary>
    public void CreateEodUIPlayStageFX()
    {
        DeletePalyStageFX();
        GameObject gameObject = EodUIManager.Get.CreateSubUI("PlayStageFX");
        if (gameObject == null)
        {
            return;
        }
        GameObject fxObject = NGUITools.AddChild(m_StageTween.gameObject, gameObject);
        m_PlayStageFX = fxObject.GetComponent<EodUIPlayStageFX>();
        m_PlayStageFX.SetEodUIPlayStageFX(m_NowAct, m_NowStage);
        m_PlayStageFX.transform.localPosition = Vector3.zero;
        m_PlayStageFX.transform.localRotation = Quaternion.identity;
        m_PlayStageFX.transform.localScale = Vector3.one;
    }

    public void CreateEodUINextOpenStageFX()
    {
        DeleteNextOpenStageFX();
        GameObject gameObject = EodUIManager.Get.CreateSubUI("NextOpenStageFX");
        if (gameObject == null)
        {
            return;
        }
        GameObject fxObject = NGUITools.AddChild(m_StageTween.gameObject, gameObject);
        m_NextOpenStageFX = fxObject.GetComponent<EodUINextOpenStageFX>();
        m_NextOpenStageFX.SetEodUINextOpenStageFX(m_NowAct, m_NowStage);
        m_NextOpenStageFX.transform.localPosition = Vector3.zero;
        m_NextOpenStageFX.transform.localRotation = Quaternion.identity;
        m_NextOpenStageFX.transform.localScale = Vector3.one;
    }

    public void CreateEodUIStageBonus()
    {
        DeleteEodUIStageBonus();
        GameObject gameObject = EodUIManager.Get.CreateSubUI("StageBonus");
        if (gameObject == null)
        {
            return;
        }
        GameObject bonusObject = NGUITools.AddChild(m_StageTween.gameObject, gameObject);
        m_StageBonus = bonusObject.GetComponent<EodUIStageBonus>();
        // The bonus marker also gets the dungeon type, so it can read the Normal or Elite table
        // for the same act and stage.
        m_StageBonus.SetEodUIPlayStageFX(m_NowAct, m_NowStage, dungeonType_e);
        m_StageBonus.transform.localPosition = Vector3.zero;
        m_StageBonus.transform.localRotation = Quaternion.identity;
        m_StageBonus.transform.localScale = Vector3.one;
    }

    public void CreateEodUIQuestStageNotice()
    {
        DeleteEodUIQuestStageNotice();
        GameObject gameObject = EodUIManager.Get.CreateSubUI("QuestStageNotice");
        if (gameObject == null)
        {
            return;
        }
        // The notice is parented to this item's own GameObject, not to m_StageTween like the other
        // three effects.
        GameObject noticeObject = NGUITools.AddChild(base.gameObject, gameObject);
        m_QuestStageNotice = noticeObject.GetComponent<EodUIQuestStageNotice>();
        m_QuestStageNotice.SetEodUIQuestStageNotice();
        m_QuestStageNotice.transform.localPosition = Vector3.zero;
        m_QuestStageNotice.transform.localRotation = Quaternion.identity;
        m_QuestStageNotice.transform.localScale = Vector3.one;
    }

    public void ActiveSpriteStageClear(bool bCheck)
    {
        NGUITools.SetActive(m_SpriteStageClear, bCheck);
    }

    public void Initialize()
    {
        // Only the label is cleared; stars, lock and effects are left as they are until the later
        // steps run.
        labelStageNo.text = string.Empty;
    }

    private bool IsStageLock()
    {
        return false;
    }

    /// <summary>
    /// If there is no character info or no matching stage, only the label is cleared and the clear
    /// sprite hidden. The lock, stars and effects keep their earlier state.
    /// </summary>
    public void SetStageState(PelveBex.EvilOfDarkness.TableEnum.eDungeonType eType)
    {
        Initialize();
        dungeonType_e = eType;
        ActiveSpriteStageClear(false);
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            // The lookup uses the m_NowAct and m_NowStage values set before this call; the two
            // lines below then overwrite them with the values stored in the StageInfo.
            stageInfo = GetStageInfo(characterInfo);
            if (stageInfo != null)
            {
                m_NowAct = stageInfo.actNo;
                m_NowStage = stageInfo.stageNo;
                // Every following step reads stageInfo or the act and stage fields, so they must
                // run after the assignments above.
                UpdateStageLock();
                UpdateStageStarGrade();
                SetStageNo();
                SetPlayStage();
                SetLastStage();
                SetClearStage();
                SetStageBonus();
                SetQuestInfo();
            }
        }
    }

    private StageInfo GetStageInfo(CharacterInfo characterInfo)
    {
        StageInfo result = null;
        // Turns act and stage into a running index, with ten stages per act; for example, act 3
        // stage 4 gives (3-1)*10+4 = 24.
        int stage = (m_NowAct - 1) * 10 + m_NowStage;
        // Any dungeon type other than Normal or Elite leaves result null.
        switch (dungeonType_e)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eDungeonType.Normal:
                result = characterInfo.GetNormalStage(stage);
                break;
            case PelveBex.EvilOfDarkness.TableEnum.eDungeonType.Elite:
                result = characterInfo.GetEliteStage(stage);
                break;
        }
        return result;
    }

    public void ActiveStarGrade(bool bCheck)
    {
        for (int i = 0; i < starGrade.Length; i++)
        {
            NGUITools.SetActive(starGrade[i], bCheck);
        }
    }

    public void UpdateStageLock()
    {
        // The lock shows only for stages that are not open. Depth and size are set only in that
        // case.
        NGUITools.SetActive(stageLockSprite.gameObject, !stageInfo.isOpen);
        if (!stageInfo.isOpen)
        {
            stageLockSprite.depth = 15;
            stageLockSprite.width = 70;
            stageLockSprite.height = 70;
        }
    }

    public void UpdateStageStarGrade()
    {
        ActiveStarGrade(false);
        // Hides all stars, then turns on indices 0 to clearGrade-1; for example, clearGrade 2 with
        // three stars shows the first two.
        for (int i = 0; i < stageInfo.clearGrade; i++)
        {
            NGUITools.SetActive(starGrade[i], true);
        }
    }

    public void SetStageNo()
    {
        // Produces text such as "2-5" from the StageInfo values, not from the fields.
        labelStageNo.text = $"{stageInfo.actNo}-{stageInfo.stageNo}";
    }

    /// <summary>
    /// Puts the play effect on the node that matches the character's last-played act and stage. A
    /// stored value of zero or less counts as 1, so a character with no record marks stage 1-1. The
    /// Normal and Elite branches differ only in which record they read.
    /// </summary>
    public void SetPlayStage()
    {
        int num = 0;
        int lastPlayedStage = 0;
        DeletePalyStageFX();
        switch (dungeonType_e)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eDungeonType.Normal:
                {
                    CharacterInfo characterInfo2 = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    if (characterInfo2 != null)
                    {
                        if (characterInfo2.StageNormalInfoData.lastPlayedActNormal > 0)
                        {
                            num = characterInfo2.StageNormalInfoData.lastPlayedActNormal;
                        }
                        else
                        {
                            num = 1;
                        }
                        // The stage number is only checked when the act matches, because the same
                        // stage number repeats in every act.
                        if (num == m_NowAct)
                        {
                            if (characterInfo2.StageNormalInfoData.lastPlayedStageNumberInActNormal > 0)
                            {
                                lastPlayedStage = characterInfo2.StageNormalInfoData.lastPlayedStageNumberInActNormal;
                            }
                            else
                            {
                                lastPlayedStage = 1;
                            }
                            if (lastPlayedStage == m_NowStage)
                            {
                                CreateEodUIPlayStageFX();
                            }
                        }
                    }
                    break;
                }
            case PelveBex.EvilOfDarkness.TableEnum.eDungeonType.Elite:
                {
                    CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    if (characterInfo != null)
                    {
                        if (characterInfo.StageEliteInfoData.lastPlayedActElite > 0)
                        {
                            num = characterInfo.StageEliteInfoData.lastPlayedActElite;
                        }
                        else
                        {
                            num = 1;
                        }
                        if (num == m_NowAct)
                        {
                            if (characterInfo.StageEliteInfoData.lastPlayedStageNumberInActElite > 0)
                            {
                                lastPlayedStage = characterInfo.StageEliteInfoData.lastPlayedStageNumberInActElite;
                            }
                            else
                            {
                                lastPlayedStage = 1;
                            }
                            if (lastPlayedStage == m_NowStage)
                            {
                                CreateEodUIPlayStageFX();
                            }
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// For an open node, looks up the next index (stage + 1). If that stage exists but is locked,
    /// this node is the frontier: the tween starts and the next-open effect appears. If there is no
    /// next stage, the effect appears without the tween.
    /// </summary>
    public void SetLastStage()
    {
        DeleteNextOpenStageFX();
        // Resetting first stops the tween on a node that is no longer the frontier after progress
        // changes.
        m_StageTween.Reset();
        if (stageInfo.isOpen)
        {
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                // Same index formula as GetStageInfo. Stage 1-10 gives 10, so its next entry, 11,
                // is act 2 stage 1, which lets the check cross act boundaries.
                int stage = (m_NowAct - 1) * 10 + m_NowStage;
                StageInfo stageInfo = null;
                switch (dungeonType_e)
                {
                    case PelveBex.EvilOfDarkness.TableEnum.eDungeonType.Normal:
                        stageInfo = characterInfo.GetNormalStage(stage + 1);
                        break;
                    case PelveBex.EvilOfDarkness.TableEnum.eDungeonType.Elite:
                        stageInfo = characterInfo.GetEliteStage(stage + 1);
                        break;
                }
                if (stageInfo != null)
                {
                    if (!stageInfo.isOpen)
                    {
                        m_StageTween.SetEodUIStageTween();
                        CreateEodUINextOpenStageFX();
                    }
                }
                else
                {
                    CreateEodUINextOpenStageFX();
                }
            }
        }
    }

    /// <summary>
    /// The bonus tables are keyed by act and stage, not by the running index. A row with bonusType
    /// None, or no row at all, creates nothing.
    /// </summary>
    public void SetStageBonus()
    {
        DeleteEodUIStageBonus();
        switch (dungeonType_e)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eDungeonType.Normal:
                {
                    // A null row leaves the marker off rather than failing.
                    GameDatascript.Stage data = EodGameDatascriptManager.Get.StageTable.GetData(m_NowAct, m_NowStage);
                    if (data != null && data.bonusType != eBonusType.None)
                    {
                        CreateEodUIStageBonus();
                    }
                    break;
                }
            case PelveBex.EvilOfDarkness.TableEnum.eDungeonType.Elite:
                {
                    EliteStage data2 = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_NowAct, m_NowStage);
                    if (data2 != null && data2.bonusType != eBonusType.None)
                    {
                        CreateEodUIStageBonus();
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Shows the quest notice when the active quest unit targets this stage, that is, when its
    /// stageCode equals the row's generalTypeCode. A null unit or a stageCode of -1 skips the
    /// check, so the notice stays deleted.
    /// </summary>
    public void SetQuestInfo()
    {
        DeleteEodUIQuestStageNotice();
        PelveBex.EvilOfDarkness.GameDatascript.QuestData.Unit questUnitData = EodQuestManager.Get.QuestUnitData;
        if (questUnitData != null && questUnitData.stageCode != -1)
        {
            // Normal and Elite read different tables but compare the same generalTypeCode field.
            if (dungeonType_e == PelveBex.EvilOfDarkness.TableEnum.eDungeonType.Normal)
            {
                GameDatascript.Stage data = EodGameDatascriptManager.Get.StageTable.GetData(m_NowAct, m_NowStage);
                if (data != null && questUnitData.stageCode == data.generalTypeCode)
                {
                    CreateEodUIQuestStageNotice();
                }
            }
            else if (dungeonType_e == PelveBex.EvilOfDarkness.TableEnum.eDungeonType.Elite)
            {
                EliteStage data2 = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_NowAct, m_NowStage);
                if (data2 != null && questUnitData.stageCode == data2.generalTypeCode)
                {
                    CreateEodUIQuestStageNotice();
                }
            }
        }
    }

    /// <summary>
    /// The clear sprite follows isOpen, not clearGrade, so an open stage with zero stars still
    /// shows it.
    /// </summary>
    public void SetClearStage()
    {
        ActiveSpriteStageClear(stageInfo.isOpen);
    }

    /// <summary>
    /// Returns whether LoadReg_Class succeeded for the Normal record of the selected character
    /// slot. The loaded data is not returned, and a character ID outside 0 to 5 returns false
    /// without reading anything.
    /// </summary>
    public bool LoadLastPlayNormalStage()
    {
        bool result = false;
        CStagePlayData data = new CStagePlayData();
        // Each slot from 0 to 5 has its own registry key, so the selected character ID chooses
        // which record is read.
        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot0_Class, data);
                break;
            case 1:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot1_Class, data);
                break;
            case 2:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot2_Class, data);
                break;
            case 3:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot3_Class, data);
                break;
            case 4:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot4_Class, data);
                break;
            case 5:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot5_Class, data);
                break;
        }
        return result;
    }

    /// <summary>
    /// Returns the data object whether or not the load succeeded. For an ID outside 0 to 5, or a
    /// failed load, the caller gets a freshly constructed CStagePlayData and cannot tell the two
    /// cases apart.
    /// </summary>
    public CStagePlayData LoadLastPlayNormalStageData()
    {
        CStagePlayData data = new CStagePlayData();
        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot0_Class, data);
                break;
            case 1:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot1_Class, data);
                break;
            case 2:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot2_Class, data);
                break;
            case 3:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot3_Class, data);
                break;
            case 4:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot4_Class, data);
                break;
            case 5:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayNormalStageSlot5_Class, data);
                break;
        }
        return data;
    }

    /// <summary>
    /// Same as LoadLastPlayNormalStage but with the Elite registry keys; it reports success only.
    /// </summary>
    public bool LoadLastPlayEliteStage()
    {
        bool result = false;
        CStagePlayData data = new CStagePlayData();
        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot0_Class, data);
                break;
            case 1:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot1_Class, data);
                break;
            case 2:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot2_Class, data);
                break;
            case 3:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot3_Class, data);
                break;
            case 4:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot4_Class, data);
                break;
            case 5:
                result = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot5_Class, data);
                break;
        }
        return result;
    }

    /// <summary>
    /// Same as LoadLastPlayNormalStageData but with the Elite keys; it always returns a non-null
    /// object.
    /// </summary>
    public CStagePlayData LoadLastPlayEliteStageData()
    {
        CStagePlayData data = new CStagePlayData();
        switch (EodDataManager.Get.SelectCharacterID)
        {
            case 0:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot0_Class, data);
                break;
            case 1:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot1_Class, data);
                break;
            case 2:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot2_Class, data);
                break;
            case 3:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot3_Class, data);
                break;
            case 4:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot4_Class, data);
                break;
            case 5:
                EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLastPlayEliteStageSlot5_Class, data);
                break;
        }
        return data;
    }

    public void OnClickStage()
    {
    }

    /// <summary>
    /// Editor-only helper: ContextMenu adds it to the component's inspector menu, and Conditional
    /// removes calls to it from builds outside the editor. It finds the child named LockSprite and
    /// reads act and stage from the object's name.
    /// </summary>
    [ContextMenu("Excute")]
    [Conditional("UNITY_EDITOR")]
    public void Excute()
    {
        Transform transform = base.transform.Find("LockSprite");
        if (transform != null)
        {
            // If no child is named LockSprite, the existing reference is kept.
            stageLockSprite = transform.GetComponent<UISprite>();
        }
        // Only the part of the name before the first underscore is used; int.Parse throws if that
        // part is not a whole number.
        string[] array = base.transform.name.Split('_');
        int num = int.Parse(array[0]);
        // The number is split into act and stage by hundreds; for example, a name starting "305_"
        // gives 305, which is act 3, stage 5.
        m_NowAct = num / 100;
        m_NowStage = num % 100;
    }
}
