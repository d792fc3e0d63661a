using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;

/// <summary>
/// UI slot of sub catagory on guidebook
/// </summary>
public sealed class EodUIGuideSubCatagorySlot : MonoBehaviour
{
    /// <summary>
    /// Toggle (is same power as panel)
    /// </summary>
    public UIToggle toggleSubCatagory;

    /// <summary>
    /// catagory name
    /// </summary>
    public UILabel labelCatagoryName;

    /// <summary>
    /// data of sub
    /// </summary>
    private GuideSubData guideSubData;

    /// <summary>
    /// parent slot
    /// </summary>
    private EodUIGuideMainCatagorySlot parent;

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

    /// <summary>
    /// index is the 1-based position within the parent and sets the vertical offset.
    /// </summary>
    public void SetEodUIGuideSubCatagorySlot(EodUIGuideMainCatagorySlot parent, GuideSubData guideSubData, int index)
    {
        this.guideSubData = guideSubData;
        this.parent = parent;

        if(guideSubData != null)
        {
            SetPosition(index);
            SetCatagoryName();
        }
    }

    public bool FindSubCatagory(int subCatagoryCode)
    {
        if(guideSubData != null && guideSubData.generalTypeCode == subCatagoryCode)
        {
            // The parent tween is replayed before the toggle is set, so the category opens when a
            // sub entry is found through a link.
            parent.SetUITweener(true);
            toggleSubCatagory.value = true;

            return true;
        }

        return false;
    }

    private void SetPosition(int index)
    {
        // The offset is 30 units per row going downward: index 1 gives -30 and index 3 gives -90.
        // The z position is reset to 0.
        transform.localPosition = new Vector3(transform.localPosition.x, index * -30);
    }

    private void SetCatagoryName()
    {
        string value = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(guideSubData.textGuideSub);
        labelCatagoryName.text = string.IsNullOrEmpty(value) ? guideSubData.textGuideSub.ToString() : value;
    }

    /// <summary>
    /// toggle sub catagory
    /// </summary>
    public void OnToggleSubCatagory()
    {
        if(toggleSubCatagory.value)
        {
            // The guidebook is looked up by its registered UI name on each click; if it is not
            // open, nothing is shown.
            EodUIGuidebook guidebook = EodUIManager.Get.GetUIUnit("Guidebook") as EodUIGuidebook;
            if(guidebook != null)
            {
                guidebook.SelectGuideContents(guideSubData);
            }
        }
    }
}
