/*
 * Loads the login scene prefab and runs its loading through the base scene's task controller.
 * Start calls StartLoad. BuildTasks adds LoadLoginUI after the base tasks; that task enters the
 * Login state and shows the "Intro" UI. When loading completes, the loading UI fades out over
 * loadingFadeOutDelay seconds, and then background music track 0 starts.
 */
using System.Collections;
using UnityEngine;
using PelveBex;
using PelveBex.EvilOfDarkness.Client;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodSceneLogin : EodSceneBase
{
    private EodUILogin loginUI;
    private EodUICharacterSelect selectCharacterUI;

    public float loadingFadeInDelay = 0.5f;
    public float loadingFadeOutDelay = 0.5f;
    public float animationFadeInDelay = 0.5f;

    /// <summary>
    /// Instantiates the scene prefab under parent at local origin and returns its EodSceneLogin
    /// component, or null when the prefab carries none.
    /// </summary>
    public static EodSceneLogin Create(Transform parent)
    {
    	GameObject loginScenePrefab = EodGameManager.Get.ResourceManager.GetResData("GameData/Scene/EodLoginScene", eResFileType.Prefab) as GameObject;
    	GameObject loginSceneObject = GameObject.Instantiate(loginScenePrefab);
    	loginSceneObject.name = "SceneIntro";
    	loginSceneObject.transform.parent = parent;
    	loginSceneObject.transform.localPosition = Vector3.zero;

    	EodSceneLogin script = loginSceneObject.GetComponent<EodSceneLogin>();
		if( script == null )
			return null;
			
		return script;
    }
    
	private void Start()
	{
		StartLoad();
	}

	#region overrides

    protected override void CreateLoadingUI()
    {
        loadingGUI = EodUIManager.Get.GenerateUIUnit("IntroLoading", null ) as EodUIBaseLoading;
        loadingGUI.SetVisible( true );
    }

  	protected override void BuildTasks()
  	{
  		// Base tasks are queued first, so the Login state and Intro UI come only after them.
  		base.BuildTasks();
        loadingTaskController.Add( LoadLoginUI() );
    }

    IEnumerator LoadLoginUI()
    {
        EodStateManager.Get.InState(eStatePosition.Login );
        EodUIManager.Get.SetVisible("Intro", true);
        yield return null;
    }

    protected override void OnLoadingComplete ()
    {
	    StartCoroutine(FadeOutIntroLoading());
	}

    private void OnIntroLoadingFadeOutComplete()
    {
    }

    /// <summary>
    /// Waits for the whole fade coroutine to finish before the music starts.
    /// </summary>
    IEnumerator FadeOutIntroLoading ()
    {
        yield return StartCoroutine(loadingGUI.FadeOut(loadingFadeOutDelay));
        OnReadyForGame();
    }

    private void OnReadyForGame()
    {
        EodSoundManager.Get.DirectPlayBGM(0);
    }

    private void OnGamePlay()
    {
        EodSceneManager.Get.LoadScene( PelveBex.EvilOfDarkness.TableEnum.Type.CharacterSelect, eInGameMode.Normal );
    }

	#endregion
}
