/*
 * Shows the terms-of-service screen, where two toggles record agreement and two detail buttons
 * fill one shared popup with localized terms text. The agree button saves the acceptance to the
 * registry and hands control to the Intro UI's login. Initialize runs on every SetVisible(true),
 * and each click handler ignores multi-touch.
 */
using UnityEngine;
using Protocol = PelveBex.EvilOfDarkness.Protocol;

public sealed class EodUIAccessTerms : EodUIBase
{
	#region Field
	public UIToggle         toggleFirstAccessCheck;
	public UIToggle         toggleSecondAccessCheck;
	public GameObject       accessDetailPopup;
	public UILabel          labelDetailPopupName;
	public GameObject       serviceTermsDetail;
	public GameObject       persnalPolicy;
	public UIScrollView     scrollView;
	public UILabel          labelTermsText;
	#endregion

	#region UnityMethod
	void Awake()
	{
		
	}
	void Start()
	{

	}
	#endregion

	#region Method
	public override void SetVisible(bool visible)
    {
		base.SetVisible(visible);
		if(visible)
		{
		    Initialize();
		}
	}

	public void Initialize()
	{

	}

	/// <summary>
	/// 해당 UI의 텍스트들을 초기화 합니다.
	/// </summary>
	private void InitializeText()
	{

	}
	public void OnToggleFirstAccessCheck()
	{
	}

	public void OnToggleSecondAccessCheck()
	{
	}

	public void OnClickFirstAccessDetail()
	{
		// Handlers return early while more than one finger touches the screen, so a multi-finger
		// tap does nothing.
		if(Input.touchCount > 1) return;

		labelDetailPopupName.text = "이용약관";
		SetText(eTermsType.ServiceTerms);
		accessDetailPopup.SetActive(true);
		// The scroll view is reset after the popup is activated, so each opening starts at the top
		// whichever text was shown before.
		scrollView.ResetPosition();
	}

	public void OnClickSecondAccessDetail()
	{
		if(Input.touchCount > 1) return;

		labelDetailPopupName.text = "개인정보취급방침";
		SetText(eTermsType.PersnalPolicy);
		accessDetailPopup.SetActive(true);
		scrollView.ResetPosition();
	}

	private void SetText(eTermsType temrsType)
	{
		// Any value other than PersnalPolicy, including ServiceTerms, takes the else branch and
		// text key 85002.
		if(temrsType == eTermsType.PersnalPolicy)
		{
			labelTermsText.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(85001);	
		}
		else
		{
            labelTermsText.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(85002);					
		}
	}

	public void OnClickAgreeAccess()
	{
		if(Input.touchCount > 1) return;

		// Both toggles must be on. If either is off, nothing is saved, and the OK-message state is
		// entered with a prompt to agree.
		if(toggleFirstAccessCheck.value == true && toggleSecondAccessCheck.value == true)
		{
		    EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eAccessTermsCheck, true);

		    EodUIIntro intro = EodUIManager.Get.GetUIUnit("Intro") as EodUIIntro;
		    // The flag is saved before this lookup, so without an Intro UI the acceptance is
		    // stored but the state is not left and login does not start.
		    if(intro != null)
		    {
				EodStateManager.Get.OutState();
				intro.StartLogin();
		    }
		}
		else
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "약관에 동의해주세요.", null, null, null);
		}
	}

	public void OnClickDisAgreeAccess()
	{
		if(Input.touchCount > 1) return;

		EodGameManager.Get.QuitApplicationQuestion();
	}

	public void OnClickCloseAccessDetailPopup()
	{
		if(Input.touchCount > 1) return;

		accessDetailPopup.SetActive(false);
	}
	#endregion

	#region Enum
	public enum eTermsType
	{
		ServiceTerms,
		PersnalPolicy
	}
	#endregion
}
