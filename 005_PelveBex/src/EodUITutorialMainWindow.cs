/*
 * Hosts the four tutorial sub-managers and shows the one that matches the current tutorial type.
 * Each activation first hides all four, then enables one and calls its setup method. Talk
 * tutorials choose between the full and the small dialogue manager by the tutorial's talk state.
 * Showing the window hides all four managers again.
 */
using UnityEngine;


#region << PelveBex.EvilOfDarkness >>
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
#endregion

public sealed class EodUITutorialMainWindow : EodUIBase 
{
	public EodUITutorialDialogueManager m_tutorialDialogueManager;
	public EodUITutorialSmallDialogueManager m_tutorialSmallDialogueManager;
	public EodUITutorialMoveManager m_tutorialMoveManager;
	public EodUITutorialButtonManager m_tutorialButtonManager;

	void Awake()      
	{
	}

	//--------------------------------------------------------------------
	// Use this for initialization
	void Start()
	{
		
	}
	
	//--------------------------------------------------------------------
	// Update is called once per frame
	void Update()
	{
	}
	
	//--------------------------------------------------------------------
	public void ActiveAllTutorialManager( bool bCheck )
	{
		NGUITools.SetActive( m_tutorialDialogueManager.gameObject, bCheck );
		NGUITools.SetActive( m_tutorialSmallDialogueManager.gameObject, bCheck );
		NGUITools.SetActive( m_tutorialMoveManager.gameObject, bCheck );
		NGUITools.SetActive( m_tutorialButtonManager.gameObject, bCheck );
	}
	
	public void ActiveNowTutorialManager( eTutorialType eType )
	{
		// Hiding all first leaves at most one manager active after the switch.
		ActiveAllTutorialManager( false );
		switch( eType )
		{
			// In-game tutorials leave every manager hidden.
			case eTutorialType.eInGame:
			{	
			}break;
			
			case eTutorialType.eTalk:
			{
				SetDialogueType();
			}break;

			// Both move and in-game-end tutorials use the move manager, which branches on the
			// tutorial type itself.
			case eTutorialType.eMove:
			case eTutorialType.eInGameEnd:
			{
				NGUITools.SetActive( m_tutorialMoveManager.gameObject, true );
				m_tutorialMoveManager.SetEodUITutorialMoveManager();
			}break;

			case eTutorialType.eButton:
			{
				NGUITools.SetActive( m_tutorialButtonManager.gameObject, true );
				m_tutorialButtonManager.SetEodUITutorialButtonManager( eType );
			}break;
		}
	}

	public void SetDialogueType()
	{
		switch( EodTutorialManager.Get.m_nowProgressTutorialData.talkStateType )
		{
			// eNone uses the full dialogue window. Both small variants below share the small
			// dialogue manager.
			case eTalkStateType.eNone:
			{
				NGUITools.SetActive( m_tutorialDialogueManager.gameObject, true );
				m_tutorialDialogueManager.SetEodUITutorialDialogueWindow();	
			}break;
			
			case eTalkStateType.eSmallLeft:
			{
				NGUITools.SetActive( m_tutorialSmallDialogueManager.gameObject, true );
				m_tutorialSmallDialogueManager.SetEodUITutorialDialogueWindow();
			}break;

			case eTalkStateType.eSmallRight:
			{
				NGUITools.SetActive( m_tutorialSmallDialogueManager.gameObject, true );
				m_tutorialSmallDialogueManager.SetEodUITutorialDialogueWindow();
			}break;
		}
	}

	public void Initialize()
	{
		InitializeText();

		ActiveAllTutorialManager( false );
	}
	
	private void InitializeText()
	{
	}
	
	public override void SetVisible( bool visible )
	{
		base.SetVisible( visible );
		// Showing the window resets it to no active manager. Hiding skips Initialize.
		if( visible )
		{
			Initialize();
		}
	}
	
	public void OnClose()
	{
		SetVisible( false );
	}
	
	public void OnClickAllSkip()
	{
		// Skip-all hides every manager, marks all tutorials cleared, and sends completion over the
		// network.
		ActiveAllTutorialManager( false );
		EodTutorialManager.Get.CheckAllClearTutorial = true;
		EodTutorialManager.Get.SendNetworkCompleteTutorial();
	}
}
