/*
 * Starts moving the player toward a quest step's town position. The NPC at that position is marked
 * as having a quest, the map's extra objects are cleared, and a ContentsGo protocol typed with the
 * same position is sent through the player's own entity.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client.Entity;

public sealed class EodUIQuestMoveManager : MonoBehaviour 
{
    // Fields
    public EodUIQuestMainWindow m_mainParent;

    #region Methods
    private void Awake()
	{ 
    }
	
	private void Start()
	{ 
    }

    private void Update()
    {
        
    }

    // Public Methods
    public void Initialize()
    {
        this.InitializeText();
    }
    
    // Private Methods
	private void InitializeText()
	{

    }


    public void SetEodUIQuestMoveManager(QuestData.Unit pQuestDataTable)
    {
        EodTownNpcAIComponent townNpcAI = EodSceneManager.Get.CurrentScene.GetTownNpcAI(pQuestDataTable.townPosition);

        // When no NPC is found, only the map clearing and the protocol send still happen.
        if(townNpcAI != null)
        {
            townNpcAI.SetQuestState(true);
        }

        EodSceneManager.Get.CurrentScene.GetMap().RemoveEctObjectAll();
        
        // The protocol's type carries the town position from the quest step.
        var protocol = ContentsGo.Create();
        protocol.type = pQuestDataTable.townPosition;

        EodEntityManager.Get.MyEntity.SendEvent(protocol);
    }
    #endregion
}
