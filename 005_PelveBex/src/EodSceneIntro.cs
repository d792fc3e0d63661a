/*
 * Runs the intro scene and decides where the player goes next. Create builds the scene from a
 * prefab under a given parent. Start hides the Loading UI and begins the base loading, which has
 * no tasks here. When loading completes, a coroutine fades the loading UI out, enters the Intro
 * state, fades the intro UI in and starts the music. OnGamePlay sends the player to the main scene
 * unless auto-login is enabled and a stored account exists. In that case it sends an auth-number
 * login, and the result picks the main or the login scene.
 */
using UnityEngine;
using System.Collections;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodSceneIntro : EodSceneBase {

	// 필요한 UI

	/// 인트로 UI(Intro)
	EodUIIntro introUI;

	/// 캐릭터 선택 UI(SelectCharacter)
	EodUICharacterSelect selectCharacterUI;

	LoginUserByAuthNumberEvent loginUserByAuthNumberEvent;
	ulong autoLoginUserID;
	/// <summary>
	/// Filled by CheckAutoLoginAccount and read by OnTransferAutoLogin, so the check must run
	/// before the login request is sent.
	/// </summary>
	ulong autoLoginAccountNumber;

	/// 연출 시작 대기
	public float loadingFadeInDelay = 0.5f;
	/// 연출 종료 대기
	public float loadingFadeOutDelay = 0.5f;

	/// FadeIn 대기
	public float animationFadeInDelay = 0.5f;

	/// EodSceneIntro를 생성한다.
	public static EodSceneIntro Create(Transform parent)
	{
		GameObject prefab = EodGameManager.Get.ResourceManager.GetResData("GameData/Scene/EodIntroScene", eResFileType.Prefab, false) as GameObject;
		GameObject instance = GameObject.Instantiate(prefab);

		instance.name = "SceneIntro";
		// The parent is set first so that the zero local position places the scene at the parent's
		// origin.
		instance.transform.parent = parent;
		instance.transform.localPosition = Vector3.zero;

		EodSceneIntro component = instance.GetComponent<EodSceneIntro>();

		// Callers get null when the prefab carries no EodSceneIntro component.
		if (component == null)
		{
			return null;
		}

		return component;
	}


	// MonoBehaviour -----------------------------------------------------------

	void Start()
	{
		EodUIManager.Get.SetVisible("Loading", false);
		AutoHide = false;
		StartLoad();
	}

	// EodSceneBase ------------------------------------------------------------

	/// 로딩 UI를 생성한다.
	override protected void CreateLoadingUI()
	{
		// IntroLoading 반환이 기존 EodUIIntroLoading에서 EodUIBaseLoading로 변경되었기 때문에 무리하게 캐스팅하는 코드를 수정
		loadingGUI = EodUIManager.Get.GenerateUIUnit("IntroLoading", null) as EodUIBaseLoading;
		loadingGUI.SetVisible(true);
	}

	/// 로딩할 것을 꾸밉니다.
	override protected void BuildTasks()
	{
	}

	/// 로딩 완료 됬다.
	override protected void OnLoadingComplete()
	{
		/// IntroLoading의 FadeOut 연출이 진행된다.
		StartCoroutine(FadeOutIntroLoading());
	}

	// 겜 시작 -----------------------------------------------------

	IEnumerator FadeOutIntroLoading()
	{
		// 로딩 소멸.
		yield return StartCoroutine(loadingGUI.FadeOut(loadingFadeOutDelay));
		// 여기서 인트로.
		EodStateManager.Get.InState(eStatePosition.Intro);
		// The intro UI is created only after the loading fade-out has finished and the Intro state
		// has been entered.
		introUI = EodUIManager.Get.GenerateUIUnit("Intro", null) as EodUIIntro;
		// Intro 연출 잠시 쉬고.
		yield return StartCoroutine(introUI.FadeIn(animationFadeInDelay));
		// Runs only once the intro fade-in coroutine has completed.
		OnReadyForGame();
	}

	/// 인게임 준비가 완료되었다.
	void OnReadyForGame()
	{
		//      <-- Intro Scene              --> <-- Intro UI -->
		EodSoundManager.Get.DirectPlayBGM(0);
		EodSoundManager.Get.LoadSoundRegistry();
	}

	/// 인게임 시작
	void OnGamePlay()
	{
		// With auto-login switched off, the stored account is never read.
		if (EodRegistManager.Get.LoadReg_Bool(EodRegistManager.ERegID.eAutoLogin) == false)
		{
			EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.EodMain, eInGameMode.Normal);
			return;
		}

		// When no stored account can be loaded, the player also goes to the main scene.
		if (CheckAutoLoginAccount() == true)
		{
			SendNetworkAutoLogin();
		}
		else
		{
			EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.EodMain, eInGameMode.Normal);
		}
	}

	/// 자동 로그인 정보가 있는지 확인한다.
	bool CheckAutoLoginAccount()
	{
		bool result = false;

		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();

		bool ret = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE);
		if (ret == true)
		{
			// ulong.Parse throws on a non-numeric or out-of-range stored string. In that case the
			// method does not return false.
			autoLoginUserID = ulong.Parse(autoLoginAccount.strUserID);
			autoLoginAccountNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);

			result = true;
		}
		else
		{
			result = false;
		}

		return result;
	}


	void SendNetworkAutoLogin()
	{

		// NetworkEvent 생성 후 추가.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		// The handler is kept in a field, and its callbacks are attached before Transfer is
		// called.
		loginUserByAuthNumberEvent = EodNetworkManager.Get.GetEventHandlerTest<LoginUserByAuthNumberEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.AutoLogIn_Req);
		loginUserByAuthNumberEvent.OnTransfer = OnTransferAutoLogin;
		loginUserByAuthNumberEvent.OnComplete = OnCompleteAutoLogin;

		// NetworkEvent를 전송한다.
		loginUserByAuthNumberEvent.Transfer();
	}

	void OnTransferAutoLogin(PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByAuthNumber.Request request)
	{
		request.authenticationNumber = autoLoginAccountNumber;
	}

	void OnCompleteAutoLogin(int result, PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByAuthNumber.Response response)
	{
		// The waiting UI is removed before any branch, so it is cleared for every result, whether
		// the login succeeds or fails.
		EodUIManager.Get.RemoveWaitingUI();

		switch(result)
		{
			case 0:
				break;
			default:

				// Both branches load the login scene, so the validity check does not change where
				// a failed login leads.
				if(PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
				{
					// 일단 강제 공지 씬 스킵하도록 한다.
					EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.EodLogin, eInGameMode.Normal);
				}
				else
				{
					EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.EodLogin, eInGameMode.Normal);
				}
				return;
		}

		// Only a zero result with a non-null response reaches the main scene. A null response
		// falls back to the login scene.
		if (response != null)
		{
			EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.EodMain, eInGameMode.Normal);
		}
		else
		{
			// 자동로그인에서 response가 null 인 경우는 없다.
			EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.EodLogin, eInGameMode.Normal);
		}
	}
}
