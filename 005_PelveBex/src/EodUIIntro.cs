/*
 * Shows the intro screen. Making it visible prepares the screen and, after showLoingManagerMaxTime
 * seconds, starts the platform's login flow, unless the access terms have not yet been accepted.
 * It also creates the server list popup on demand and forwards server user counts to it.
 */
using UnityEngine;

public sealed class EodUIIntro : EodUIBase
{
	public EodUILoginPC pcLogin;
	public EodUILoginAndroid androidLogin;
	public EodUILoginAndroidTest androidLoginTest;
	public EodUILoginIOS iosLogin;
	public EodUIServerListPopup m_serverListPopup;
	public UILabel labelAutoLoginProgressState;
	public GameObject loginManager;
	public GameObject m_serverListManager;
	public UILabel labelVersionText;
	public float showLoingManagerMaxTime;

	public System.Action onLogin;

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if( visible )
		{
			Initailize();
		}
	}
	
	/// <summary>
	/// Invoke calls StartLogin by its name string, so renaming that method stops login from
	/// starting without any compile error.
	/// </summary>
	void Initailize()
	{
		EodChatServerManager.Get.CmdSetStateServer();
		labelAutoLoginProgressState.gameObject.SetActive(false);

		EodSoundManager.Get.LoadSoundRegistry();

		pcLogin.gameObject.SetActive(false);
		androidLogin.gameObject.SetActive(false);
		androidLoginTest.gameObject.SetActive(false);
		iosLogin.gameObject.SetActive(false);
		labelVersionText.text = string.Format("v{0}", PelveBex.EvilOfDarkness.Version.Text);
		
		Invoke("StartLogin", showLoingManagerMaxTime);

	}

	/// <summary>
	/// With the terms flag unset, the access terms screen is shown and no login panel is
	/// initialized. On iOS, onLogin is not assigned here and keeps whatever value it had.
	/// </summary>
	public void StartLogin()
	{	
		bool AccessTramsCheck =  EodRegistManager.Get.LoadReg_Bool(EodRegistManager.ERegID.eAccessTermsCheck);

		if (AccessTramsCheck == false)
		{
			EodStateManager.Get.InState(eStatePosition.AccessTerms);
			EodUIManager.Get.SetVisible("AccessTerms", true);
			return;
		}

		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				androidLogin.Initailze();
				onLogin = androidLogin.SendNetworkEventCheckAccountExistance;
				break;
			case RuntimePlatform.IPhonePlayer:
				iosLogin.Initailze();
				break;
			default:
			{
					if (EodGameManager.Get.AndroidLoginTest == true)
					{
						androidLoginTest.Initailze();
						onLogin = androidLoginTest.SendNetworkEventCheckAccountExistance;
					}
					else
					{
						pcLogin.Initailze();
						onLogin = pcLogin.SendNetworkEventCheckAccountExistance;
					}
						
					break;
			}
		}
	}

	/// <summary>
	/// The popup is created once under m_serverListManager with its local transform reset, and
	/// later calls reuse it and only rebind it. If CreateSubUI returns null, the manager stays
	/// active with no popup.
	/// </summary>
	public void CreateServerList()
	{
		m_serverListManager.gameObject.SetActive(true);

		if (m_serverListPopup == null)
		{
			GameObject go = EodUIManager.Get.CreateSubUI("ServerListPopup");
			if (go == null) return;
			GameObject newGo = NGUITools.AddChild(m_serverListManager, go);
			m_serverListPopup = newGo.GetComponent<EodUIServerListPopup>();
			m_serverListPopup.SetServerListPopup(this);
			m_serverListPopup.transform.localPosition = Vector3.zero;
			m_serverListPopup.transform.localRotation = Quaternion.identity;
			m_serverListPopup.transform.localScale = Vector3.one;
		}
		else
		{
			m_serverListPopup.SetServerListPopup(this);
		}
	}

	public EodUIServerListPopup GetServerListPopup()
	{
		return m_serverListPopup;
	}

	/// <summary>
	/// Counts that arrive before the popup exists are dropped.
	/// </summary>
	public void ReceiveServerConcurrentConnectedUserCount(WelraRel.RP_SC_SERVER_STATE pRp)
	{
		if (m_serverListPopup != null)
		{
			m_serverListPopup.SetServerConcurrentConnectedUserCount(pRp);
		}
	}
}
