using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// UI slot of catagory on guidebook
/// </summary>
public sealed class EodUIGuideMainCatagorySlot : MonoBehaviour
{
    public GameObject rootSubCatagory;

    /// <summary>
    /// Toggle of sub toggles
    /// </summary>
    public UIToggle toggleMainCatagory;

    /// <summary>
    /// catagory name
    /// </summary>
    public UILabel labelCatagoryName;

    /// <summary>
    /// animation playing on selecting slot
    /// </summary>
    public UIPlayTween uiTweener;

    /// <summary>
    /// check if tweener i played
    /// </summary>
    public bool isFinishedTweener;

    /// <summary>
    /// data of main
    /// </summary>
    private GuideMainData guideMainData;

    private bool isSelectedState;

    /// <summary>
    /// sub catagories belonged to this main catagory
    /// </summary>
    private List<EodUIGuideSubCatagorySlot> subCatagorySlots = new List<EodUIGuideSubCatagorySlot>();

    void Awake()
    {
    }

	void Start ()
    {	
	}	

    /// <summary>
    /// If need data update, after finishing server protocol, call it
    /// </summary>
    public void Initialize()
    {
    }

    public void SetEodUIGuideMainCatagorySlot(GuideMainData guideMainData)
    {
        this.guideMainData = guideMainData;
        
        if(guideMainData != null)
        {
            SetCatagoryName();
            CreateGuideSubData();
        }
    }

    public bool FindSubCatagory(int subCatagoryCode)
    {
        // Returns true if any sub slot matches; as a side effect the matching sub slot plays this
        // slot's tween and turns its own toggle on.
        return subCatagorySlots.Exists(target => target.FindSubCatagory(subCatagoryCode) == true);
    }

    private void CreateGuideSubData()
    {
        // Sub entries come from the sub table grouped by this main entry's groupIndex.
        List<GuideSubData> guideSubDatas = EodGameDatascriptManager.Get.GuideSubDataTable.GetGroupData(guideMainData.groupIndex);
        if(guideSubDatas == null)
        {
            return;
        }

        // Each sub slot is cloned from this one prefab; when it fails to load, the main slot is
        // left with no sub slots.
        GameObject slotGuideSub = EodUIManager.Get.CreateSubUI("GuideSubCatagorySlot");
        if(slotGuideSub == null)
        {
            return;
        }

        int index = 0;
        foreach(GuideSubData subData in guideSubDatas)
        {
            GameObject slotGuideSubObject = NGUITools.AddChild(rootSubCatagory, slotGuideSub);
            EodUIGuideSubCatagorySlot slot = slotGuideSubObject.GetComponent<EodUIGuideSubCatagorySlot>();
            // The index is pre-incremented, so the first sub slot gets 1 and sits at y = -30
            // instead of 0.
            slot.SetEodUIGuideSubCatagorySlot(this, subData, ++index);

            subCatagorySlots.Add(slot);
        }
    }

    private void SetCatagoryName()
    {
        string value = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(guideMainData.textGuideMain);
        // When a text id has no string, the id itself is shown, which makes missing entries easy
        // to spot.
        labelCatagoryName.text = string.IsNullOrEmpty(value) ? guideMainData.textGuideMain.ToString() : value;
    }

    /// <summary>
    /// replay tweener
    /// </summary>
    /// <param name="forward"></param>
    public void SetUITweener(bool forward)
    {
        // Forward plays the tween and then immediately resets every tweener to its start, so each
        // play begins from the initial pose.
        if(forward)
        {
            uiTweener.Play(true);
            SetUITweener(false);
        }
        else
        {
            UITweener[] values = uiTweener.includeChildren ? uiTweener.tweenTarget.GetComponentsInChildren<UITweener>() : uiTweener.tweenTarget.GetComponents<UITweener>();
            if(values != null)
            {
                foreach (UITweener child in values)
                {
                    child.ResetToBeginning();
                }
            }
        }
    }

    /// <summary>
    /// init state sectected
    /// </summary>
    public void InitSelectedState()
    {
        isSelectedState = false;
    }

    /// <summary>
    /// toggle catagory
    /// </summary>
    public void OnToggleCatagory()
    {
        if(toggleMainCatagory.value)
        {
            // Turning the main toggle on selects the first sub entry, so the guide contents are
            // never left blank after opening a category.
            EodUIGuideSubCatagorySlot firstSubCatagory = subCatagorySlots.FirstOrDefault();
            if(firstSubCatagory != null)
            {
                firstSubCatagory.toggleSubCatagory.value = true;
                firstSubCatagory.OnToggleSubCatagory();
            }
        }
    }

    /// <summary>
    /// called when finished tweener
    /// </summary>
    public void OnFinishedTweener()
    {
        isFinishedTweener = true;
    }
    
}
