/*
 * Builds a quest atlas: act toggles choose an act, and that act's quests appear as icons on the
 * act's own anchor layout, joined by stretched path sprites, over a per-act background map with
 * the act name. Making the window visible resets the scroll view, creates a pool of ten act icons
 * once, and switches on the toggle for the current quest's act. OnToggleActAct reparents the
 * pooled icons onto the chosen act's anchors in quest order, selects a quest, and then draws the
 * background and paths. The current quest is read from the quest manager each time it is needed.
 * Each icon is handed this window, and SetSelectQuestInformation is public, so the reward and
 * title panel can be refreshed for any chosen quest.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public sealed class EodUIQuestAtlasWindow : EodUIBase
{
    #region Custom Fields
    /// <summary>
    /// Indexed by act number minus one. For example, act 3 uses actToggles[2].
    /// </summary>
    public List<UIToggle> actToggles = new List<UIToggle>();

    /// <summary>
    /// Holds one root per act at index act minus one. The direct children of a root, in hierarchy
    /// order, are the anchor points that quest icons attach to and that path sprites connect.
    /// </summary>
    public List<GameObject> actIconRoots = new List<GameObject>();

    /// <summary>
    /// Sprite i is stretched and rotated to join anchor i to anchor i + 1 of the shown act.
    /// </summary>
    public List<UISprite> questPathSprites = new List<UISprite>();
    #endregion

    // Fields
    public UILabel labelQuestName;

    public UILabel labelActName;

    public UITexture textureBackground;

    public QuestRewardIcon firstRewardIcon;

    public QuestRewardIcon secondRewardIcon;

    public UIScrollView scrollViewActCatagory;

    /// <summary>
    /// Quest titles of the act most recently toggled on, in the order returned by GetActGroupDatas.
    /// Anchor j hosts the j-th entry.
    /// </summary>
    List<PelveBex.EvilOfDarkness.GameDatascript.QuestTitleInfo> mainQuestDatas;

    /// <summary>
    /// Stays null until LoadActIcons runs. The same ten icons are reused for every act by
    /// reparenting them, not by creating new ones.
    /// </summary>
    List<EodUIQuestAtlasActIcon> actIcons;

    // Properties
    PelveBex.EvilOfDarkness.GameDatascript.QuestTitleInfo CurrentQuestData
    {
        get
        {
            // When the manager has no main quest data, the value falls back to the title info
            // looked up by the protocol data's group id. It returns null only when both are
            // missing.
            if (EodQuestManager.Get.MainQuestData == null)
            {
                if (EodQuestManager.Get.questProtocolData == null)
                {
                    return null;
                }

                return EodGameDatascriptManager.Get.QuestTitleInfoTable.
                    GetDataByGroupID(EodQuestManager.Get.questProtocolData.groupId);
            }

            return EodQuestManager.Get.MainQuestData;
        }
    }

    #region Methods

    private void Awake()
    {
    }

    private void Start() { }

    // Public Methods
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (visible)
        {
            this.Initialize();
        }
    }

    // Private Methods
    private void Initialize()
    {
        this.scrollViewActCatagory.ResetPosition();

        if (CurrentQuestData != null)
        {
            LoadActIcons();

            // actNumber is 1-based in the data. Act 1 maps to toggle index 0, and out-of-range
            // acts leave every toggle untouched.
            var actNumber = CurrentQuestData.actNumber - 1;
            if (actNumber >= 0 && actNumber < this.actToggles.Count)
            {
                // Setting a toggle that is already on to true does not change its state, so the
                // act view is refreshed by calling the handler directly.
                if (this.actToggles[actNumber].value)
                {
                    OnToggleActAct(this.actToggles[actNumber], CurrentQuestData.actNumber);
                }
                else
                {
                    this.actToggles[actNumber].value = true;
                }
            }
        }
    }

    void LoadActIcons()
    {
        // Icons are created only on the first call. Later calls keep the existing pool.
        if (actIcons == null)
        {
            this.actIcons = new List<EodUIQuestAtlasActIcon>();

            // Create Icon
            var resource = EodUIManager.Get.CreateSubUI("QuestAtlasActIcon");
            // If the sub UI cannot be created, actIcons stays as an empty, non-null list, so later
            // calls do not try again and no icons are placed.
            if (resource == null)
            {
                return;
            }

            // Ten icons are created, which caps the number of quests shown per act. Icons beyond
            // an act's quest count keep their previous parent.
            for (int i = 0; i < 10; i++)
            {
                GameObject newIcon = NGUITools.AddChild(gameObject, resource);

                EodUIQuestAtlasActIcon ui = newIcon.GetComponent<EodUIQuestAtlasActIcon>();
                this.actIcons.Add(ui);
            }
        }
    }

    public void SetSelectQuestInformation(PelveBex.EvilOfDarkness.GameDatascript.QuestTitleInfo mainQuestData)
    {
        SetRewardIcon(mainQuestData);
        SetQuestDscription(mainQuestData);
    }


    void SetRewardIcon(PelveBex.EvilOfDarkness.GameDatascript.QuestTitleInfo mainQuestData)
    {
        // A reward id of 0 or less skips the first slot entirely, but that slot's root is never
        // hidden.
        if (mainQuestData.rewardItemInfo > 0)
        {
            var item = EodGameDatascriptManager.Get.ItemTable.GetData(mainQuestData.rewardItemInfo);
            // If the item lookup fails, the count label keeps its previous text while the image is
            // still updated.
            if (item != null)
            {
                // EXP and ADENA show only the amount with thousands separators (12500 becomes
                // "12,500"). Other items show the count and localized name, such as "x3 " followed
                // by the name.
                if (item.equipType == eEquipType.EXP || item.equipType == eEquipType.ADENA)
                {
                    this.firstRewardIcon.labelRewardCount.text = mainQuestData.rewardItemCount.ToString("#,##0");
                }
                else
                {
                    this.firstRewardIcon.labelRewardCount.text = string.Format("x{0} {1}",
                       mainQuestData.rewardItemCount,
                       EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey));
                }
            }

            SetImage(mainQuestData.rewardItemInfo,
                firstRewardIcon.textureRewardIcon,
                firstRewardIcon.textureRewardIconBack,
                firstRewardIcon.spriteRewardIcon);
        }

        // The second slot is hidden whenever there is no second reward, so its stale contents are
        // not shown.
        this.secondRewardIcon.root.SetActive(mainQuestData.rewardItem2Info > 0);
        if (mainQuestData.rewardItem2Info > 0)
        {
            var item = EodGameDatascriptManager.Get.ItemTable.GetData(mainQuestData.rewardItem2Info);
            if (item != null)
            {
                if (item.equipType == eEquipType.EXP || item.equipType == eEquipType.ADENA)
                {
                    this.secondRewardIcon.labelRewardCount.text = mainQuestData.rewardItem2Count.ToString("#,##0");
                }
                else
                {
                    this.secondRewardIcon.labelRewardCount.text = string.Format("x{0} {1}",
                        mainQuestData.rewardItem2Count,
                        EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey));
                }
            }

            SetImage(mainQuestData.rewardItem2Info,
                this.secondRewardIcon.textureRewardIcon,
                this.secondRewardIcon.textureRewardIconBack,
                this.secondRewardIcon.spriteRewardIcon);
        }
    }

    void SetQuestDscription(PelveBex.EvilOfDarkness.GameDatascript.QuestTitleInfo mainQuestData)
    {
        this.labelQuestName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(mainQuestData.textQuestTitleCode);
    }

    void SetActCatagory()
    {

    }

    /// <summary>
    /// Act 2, for example, loads "GameData/Icon/Background/BackgroundMap_act2".
    /// </summary>
    void SetBackgroundTexture(int actNumber)
    {
        var directoryPath = "GameData/Icon/Background/";
        var fileName = "BackgroundMap_act" + actNumber.ToString();

        textureBackground.mainTexture = EodResourceManager.Get.LoadTexture(directoryPath + fileName);
    }

    public void OnToggleActAct(UIToggle toggle, int ActNumber)
    {
        // Only the switch to on refreshes the view. The off transition returns at once.
        if (toggle.value == false)
        {
            return;
        }

        this.mainQuestDatas = EodGameDatascriptManager.Get.QuestTitleInfoTable.GetActGroupDatas(ActNumber);
        if (mainQuestDatas == null)
        {
            return;
        }

        // The act name is set before the index check, so it updates even when no icon root exists
        // for the act.
        SetActName(ActNumber);

        var index = ActNumber - 1;
        if (index >= actIconRoots.Count || index < 0)
        {
            return;
        }

        actIconRoots.ForEach((target) => { target.SetActive(true); });
        // The anchors are gathered from the chosen act's root. That root needs at least as many
        // children as the act has quests, up to ten, because icon j is parented to trans[j].
        List<Transform> trans = new List<Transform>();
        for (int i = 0; i < actIconRoots[index].transform.childCount; i++)
        {
            trans.Add(actIconRoots[index].transform.GetChild(i));
        }

        // Only the chosen act's root stays visible.
        actIconRoots.ForEach((target) => { target.SetActive(false); });
        actIconRoots[index].SetActive(true);
        // All icon toggles are cleared so that exactly the icon chosen below ends up selected.
        actIcons.ForEach((target) => { target.toggle.value = false; });

        int j = 0;
        foreach (var iconInfo in mainQuestDatas)
        {
            if (j >= actIcons.Count)
            {
                break;
            }

            var child = actIcons[j].transform;
            child.parent = trans[j];

            // The local transform is reset so the icon sits exactly on its anchor, whatever parent
            // it had before.
            child.localPosition = Vector3.zero;
            child.localRotation = Quaternion.identity;
            child.localScale = Vector3.one;

            this.actIcons[j].SetEodUIQuestAtlasActIcon(this, iconInfo);

            j++;
        }

        // For an act other than the current quest's act, the first icon and the first quest are
        // selected. For the current act, the first icon reporting an in-progress quest is selected
        // with the current quest's details, and if none reports one, nothing is selected.
        if (this.CurrentQuestData.actNumber != ActNumber)
        {
            EodUIQuestAtlasActIcon firstIcon = this.actIcons.FirstOrDefault();
            if (firstIcon != null)
            {
                firstIcon.toggle.value = true;
            }

            var firstTitle = mainQuestDatas.FirstOrDefault();
            if (firstTitle != null)
            {
                SetSelectQuestInformation(firstTitle);
            }
        }
        else
        {
            foreach (var icon in actIcons)
            {
                if (icon.GetCurrentProgressQuestIcon())
                {
                    icon.toggle.value = true;
                    SetSelectQuestInformation(this.CurrentQuestData);
                    break;
                }
            }
        }

        SetBackgroundTexture(ActNumber);

        // The paths use the same anchor list that the icons were placed on.
        SetQuestPath(trans);
    }

    void SetQuestPath(List<Transform> iconRoots)
    {
        // Each sprite is placed at its start anchor, its width is set to the anchor distance, and
        // it is rotated about Z toward the next anchor. For example, (0,0) to (100,100) gives
        // width 141 and an angle of 45 degrees.
        for (int i = 0; i < questPathSprites.Count; i++)
        {
            // Drawing stops once there is no next anchor, so surplus sprites keep their last
            // layout.
            if (i + 1 >= iconRoots.Count)
            {
                return;
            }

            var startPos = (Vector2)iconRoots[i].transform.localPosition;
            var destPos = (Vector2)iconRoots[i + 1].transform.localPosition;

            var distance = Mathf.Abs(Vector2.Distance(startPos, destPos));

            questPathSprites[i].transform.localPosition = startPos;
            questPathSprites[i].width = (int)distance;

            Vector2 direction = destPos - startPos;
            var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            questPathSprites[i].transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }

    void SetActName(int actNumber)
    {
        var textCode = 0;
        // Acts 1 to 9 map to fixed text codes. Any other act number keeps textCode 0 and looks
        // that up.
        switch (actNumber)
        {
            case 1:
                textCode = 21399;
                break;
            case 2:
                textCode = 58005;
                break;
            case 3:
                textCode = 58006;
                break;
            case 4:
                textCode = 58007;
                break;
            case 5:
                textCode = 58008;
                break;
            case 6:
                textCode = 58009;
                break;
            case 7:
                textCode = 58010;
                break;
            case 8:
                textCode = 58011;
                break;
            case 9:
                textCode = 58012;
                break;
        }

        this.labelActName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(textCode);
    }
    #endregion

    #region Defines
    /// <summary>
    /// Serializable so the slot's widgets can be assigned in the inspector.
    /// </summary>
    [System.Serializable]
    public class QuestRewardIcon
    {
        public GameObject root;

        public UISprite spriteRewardIcon;

        public UITexture textureRewardIcon;

        public UITexture textureRewardIconBack;

        public UILabel labelRewardCount;
    }
    #endregion

    #region NGUI
    public void OnClickClose()
    {
        // A tap made while more than one touch is down is ignored.
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }
    #endregion
}
