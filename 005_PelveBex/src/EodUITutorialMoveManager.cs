/*
 * Sets up a movement tutorial step. During in-game play it hides the backboard and, for eMove,
 * resumes time and lets the player's entity move. Outside game play it shows the backboard and
 * sends the player's entity a ContentsGo event aimed at the tutorial's town position.
 */
using UnityEngine;


#region << PelveBex.EvilOfDarkness >>
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client.Entity;
#endregion

public sealed class EodUITutorialMoveManager : MonoBehaviour 
{
	public GameObject m_tutorialBackboard;
	//--------------------------------------------------------------------
	//Awake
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
	public void Initialize()
	{
		InitializeText();
		ActiveTutorialBackboard( true );
	}
	
	private void InitializeText()
	{
	}

	public void ActiveTutorialBackboard( bool bCheck )
	{
		NGUITools.SetActive( m_tutorialBackboard, bCheck );
	}
	
	public void SetEodUITutorialMoveManager()
	{
		// The in-game check below decides the backboard's final state, so this only sets a
		// default.
		ActiveTutorialBackboard( true );
		// The branch depends on the UI state position recorded in the current tutorial data.
		if( EodTutorialManager.Get.m_nowProgressTutorialData.eUiStatePosition == eStatePosition.InGamePlay )
		{
			NGUITools.SetActive( m_tutorialBackboard, false );
			switch( EodTutorialManager.Get.m_nowProgressTutorialData.tutorialType )
			{
				case eTutorialType.eMove:
				{
					// Restores normal time and clears the entity pause so the player can actually
					// move.
					Time.timeScale = 1f;
					EodEntityManager.Get.PauseState = false;
					if( EodSceneManager.Get.CurrentScene.GetMyEntity() != null )
					{
						EodSceneManager.Get.CurrentScene.GetMyEntity().SetMoveTutorial( true );
					}
				}break;

				case eTutorialType.eInGameEnd:
				{
				}break;
			}
		}
		else
		{
			NGUITools.SetActive( m_tutorialBackboard, true );
			PelveBex.EvilOfDarkness.Client.Entity.ContentsGo data;
			// For the dungeon-move group, the scene manager gets the current tutorial code before
			// the move event is sent.
			eTutorialGroutType eGroupType = EodTutorialManager.Get.GetNowTutorialGroutType();
			switch( eGroupType )
			{
				case eTutorialGroutType.eDungeonMove:
				{
					EodSceneManager.Get.m_progressTutorialCode = EodTutorialManager.Get.GetNowTutorialGeneralCode();
				}break;
			}
			
			// A new ContentsGo carries the tutorial's townPosition as its type and is sent through
			// the player's own entity.
			data = PelveBex.EvilOfDarkness.Client.Entity.ContentsGo.Create();
			data.type = EodTutorialManager.Get.m_nowProgressTutorialData.townPosition;
			EodEntityManager.Get.MyEntity.SendEvent( data );
		}
	}
}
