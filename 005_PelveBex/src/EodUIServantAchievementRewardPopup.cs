/*
 * Shows a count popup: SetEodUIServantAchievementRewardPopup runs Initialize, writes the count and
 * makes the popup visible, and OK leaves the current state through the state manager.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class EodUIServantAchievementRewardPopup : EodUIBase
{
    public UILabel m_LabelTitleName;
    public UILabel m_LabelBtnConfirm;
    public UILabel m_LabelItemCount;
    
    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    // UI
    public void Initialize()
    {
        InitializeText();
    }

    private void InitializeText()
    {
        
    }

    public void SetEodUIServantAchievementRewardPopup( int count )
    {
        Initialize();
        SetItemCount(count);
        SetVisible( true );
    }

    // UI : Button
    public void OnClickOK()
    {
        EodStateManager.Get.OutState();
    }

    void SetItemCount(int count)
    {
        // The count is shown after an "x", so 3 becomes "x3".
        m_LabelItemCount.text = string.Format("x{0}", count);
       
    }
}
