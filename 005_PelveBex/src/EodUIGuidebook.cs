/*
 * Builds the guidebook's category list and shows the text of the chosen guide entry. On Awake it
 * creates one main-category slot under the table for each row of the guide main data table, and
 * each slot builds its own sub-category slots. Showing the window resets the tweens of every slot.
 * Linking by sub-category code finds the matching slot, which opens itself, and a coroutine then
 * holds the category progress bar in place until that slot reports that its tween has finished.
 */
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class EodUIGuidebook : EodUIBase
{
    /// <summary>
    /// Catagory root
    /// </summary>
    public UITable tableCatagories;

    /// <summary>
    /// Progressbar of catagory
    /// </summary>
    public UIProgressBar progressbarCatagory;

    /// <summary>
    /// Selected catagory name
    /// </summary>
    public UILabel labelSelectedGuideName;

    /// <summary>
    /// Selected catagory desc
    /// </summary>
    public UILabel labelSelectGuideDesc;

    /// <summary>
    /// Scroll view of desc
    /// </summary>
    public UIScrollView scrollViewContents;

    /// <summary>
    /// Catagorys
    /// </summary>
    private List<EodUIGuideMainCatagorySlot> catagorySlots = new List<EodUIGuideMainCatagorySlot>();

    void Awake()
    {
        // The prefab is fetched once and cloned for each row. If the prefab or the data list is
        // missing, no slots are built and the table stays empty.
        GameObject child = EodUIManager.Get.CreateSubUI("GuideMainCatagorySlot");
        if (child == null)
        {
            return;
        }

        List<GuideMainData> guideMainDatasTable = EodGameDatascriptManager.Get.GuideMainDataTable.GetDataList();
        if (guideMainDatasTable == null)
        {
            return;
        }

        foreach (GuideMainData guideMainData in guideMainDatasTable)
        {
            GameObject objectTexture = NGUITools.AddChild(tableCatagories.gameObject, child);

            EodUIGuideMainCatagorySlot slot = objectTexture.GetComponent<EodUIGuideMainCatagorySlot>();
            catagorySlots.Add(slot);
            slot.SetEodUIGuideMainCatagorySlot(guideMainData);
        }

        // Only flags the UITable, which lays out the new children on a later update rather than at
        // once.
        tableCatagories.repositionNow = true;        
    }

    // Use this for initialization
    void Start ()
    {
	}
    
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if(visible)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Initiaize
    /// </summary>
    public void Initialize()
    {        
        catagorySlots.ForEach(target =>
        {
            target.SetUITweener(false);
        });        
    }

    /// <summary>
    /// link 
    /// </summary>
    public void LinkGuideCatagory(EodUIGuideMainCatagorySlot slot)
    {
        StartCoroutine(SetProgressbar(slot));
    }

    /// <summary>
    /// set catagory
    /// </summary>
    public void LinkGuideCatagory(int subCatagoryCode)
    {
        // FindSubCatagory has side effects: the first matching sub slot plays its parent's tween
        // and turns on its own toggle. Find stops at that first main slot.
        EodUIGuideMainCatagorySlot slot = catagorySlots.Find(target => target.FindSubCatagory(subCatagoryCode) == true);
        if(slot != null)
        {
            StartCoroutine(SetProgressbar(slot));
        }
    }

    /// <summary>
    /// set progressbar
    /// </summary>
    /// <param name="slot"></param>
    /// <returns></returns>
    private IEnumerator SetProgressbar(EodUIGuideMainCatagorySlot slot)
    {
        slot.SetUITweener(true);
        slot.isFinishedTweener = false;

        int index = catagorySlots.FindIndex(target => target == slot);
        // Integer division groups the slots in threes before scaling. Indexes 0 and 1 give 0,
        // indexes 2 to 4 give 0.2, and index 5 gives 0.4.
        float scrollBias = (index + 1) / 3 * 0.2f;

        // Waits until the slot's OnFinishedTweener sets the flag that was cleared above.
        while (slot.isFinishedTweener == false)
        {
            progressbarCatagory.value = scrollBias;
            yield return null;
        }

        progressbarCatagory.value = scrollBias;
    }

    /// <summary>
    /// Set desc
    /// </summary>
    /// <param name="data"></param>
    public void SelectGuideContents(GuideSubData data)
    {
        // The scroll is reset even when data is null, and then the labels keep the text of the
        // previous entry. Each label falls back to the numeric text id when no localized text
        // exists.
        scrollViewContents.ResetPosition();
        if (data != null)
        {
            string name = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data.textGuideSub);
            string desc = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data.textGuideDescription);

            labelSelectedGuideName.text = string.IsNullOrEmpty(name) ? data.textGuideSub.ToString() : name;
            labelSelectGuideDesc.text   = string.IsNullOrEmpty(desc) ? data.textGuideDescription.ToString() : desc;
        }
    }

    /// <summary>
    /// Exit this UI
    /// </summary>
    public void OnClickClose()
    {
        // Ignores the tap while more than one finger is down.
        if (Input.touchCount > 1)
        {
            return;
        }
        EodStateManager.Get.OutState();
    }
}
