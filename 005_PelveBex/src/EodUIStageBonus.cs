/*
 * Shows which bonus a stage grants. The boss panel is shown for stage 10 and the normal panel for
 * every other stage, and both labels get the same "Exp", "Gold" or "Item" text from the stage
 * table. SetEodUIPlayStageFX clears the labels and stores the act, stage and dungeon type. It then
 * calls SetBonusInfo and SetBonusType, which read only those stored fields.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIStageBonus : MonoBehaviour
{
	public GameObject m_SpriteNormalBonusInfo;
	public GameObject m_SpriteBossBonusInfo;
	public UILabel m_LabelNormalBonusType;
	public UILabel m_LabelBossBonusType;
	
	/// <summary>
	/// These default to 0 and are set only by SetEodUIPlayStageFX, so calling SetBonusInfo or
	/// SetBonusType directly uses whatever values were stored last.
	/// </summary>
	int m_ActNo = 0;
	int m_StageNo = 0;
	PelveBex.EvilOfDarkness.TableEnum.eDungeonType m_eDungeonType;

	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	#region BonusInfo
	/// <summary>
	/// Actives the normal stage bonus info. 일반 보너스 정보 활성화.
	/// </summary>
	void ActiveNormalStageBonusInfo(bool bCheck)
	{
		NGUITools.SetActive(m_SpriteNormalBonusInfo, bCheck);
	}
	
	/// <summary>
	/// Actives the boss stage bonus info. 보스 보너스 정보 활성화.
	/// </summary>
	void ActiveBossStageBonusInfo(bool bCheck)
	{
		NGUITools.SetActive(m_SpriteBossBonusInfo, bCheck);
	}
	#endregion
	
	/// <summary>
	/// Initializes the bonus display.
	/// </summary>
	public void Initialize()
	{
		InitializeText();
	}

	void InitializeText()
	{
		m_LabelNormalBonusType.text = string.Empty;
		m_LabelBossBonusType.text = string.Empty;
	}
	
	/// <summary>
	/// Sets the stage bonus display.
	/// </summary>
	public void SetEodUIPlayStageFX(int nAct, int nStage, PelveBex.EvilOfDarkness.TableEnum.eDungeonType DungeonType)
	{
		Initialize();
		
		m_eDungeonType = DungeonType;
		m_ActNo = nAct;
		m_StageNo = nStage;
		
		SetBonusInfo();
		SetBonusType();
	}	
	
	/// <summary>
	/// Sets the bonus info.
	/// </summary>
	public void SetBonusInfo()
	{		
		ActiveNormalStageBonusInfo(false);
		ActiveBossStageBonusInfo(false);
		
		
		//보스스테이지 일때.
		if(m_StageNo == 10)
		{
			// Stage number 10 counts as the boss stage. For example, act 2 stage 10 shows only the
			// boss panel.
			ActiveNormalStageBonusInfo(false);
			ActiveBossStageBonusInfo(true);
		}
		else
		{
			// Stages 1 to 9, and any other number than 10, show only the normal panel.
			ActiveNormalStageBonusInfo(true);
			ActiveBossStageBonusInfo(false);
		}
	}
	
	/// <summary>
	/// Sets the type of the bonus.
	/// </summary>
	public void SetBonusType()
	{
		// Cleared first, so an unhandled dungeon type, a missing table row or a bonus type outside
		// the three cases leaves both labels empty.
		m_LabelNormalBonusType.text = string.Empty;
		m_LabelBossBonusType.text = string.Empty;
		
	    switch(m_eDungeonType)
	    {
	        case PelveBex.EvilOfDarkness.TableEnum.eDungeonType.NORMAL:
	            // Looks up the normal stage row by act and stage, with 0 passed as the third key.
	            Stage NormalStageGD = EodGameDatascriptManager.Get.StageTable.GetData(m_ActNo, m_StageNo, 0);
	            if(NormalStageGD != null)
	            {
			        // Both labels get the same text, since SetBonusInfo keeps only one of the two
			        // panels visible.
			        switch(NormalStageGD.bonusType)
			        {
			            case eBonusType.EXP:
			                m_LabelNormalBonusType.text = "Exp";
			                m_LabelBossBonusType.text = "Exp";
			                break;
			            case eBonusType.GOLD:
			                m_LabelNormalBonusType.text = "Gold";
			                m_LabelBossBonusType.text = "Gold";
			                break;
			            case eBonusType.ITEM:
			                m_LabelNormalBonusType.text = "Item";
					        m_LabelBossBonusType.text = "Item";
			                break;
			        }
	            }
	            else
	            {
	            }
			break;
			
	        case PelveBex.EvilOfDarkness.TableEnum.eDungeonType.ELITE:
				// Elite stages come from a separate table looked up with the same key shape, and
				// map to text exactly as normal stages do.
				EliteStage EliteStageGD = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_ActNo, m_StageNo, 0);
				if(EliteStageGD != null)
				{
			        switch(EliteStageGD.bonusType)
			        {
			            case eBonusType.EXP:
			                m_LabelNormalBonusType.text = "Exp";
			                m_LabelBossBonusType.text = "Exp";
			                break;
			            case eBonusType.GOLD:
			                m_LabelNormalBonusType.text = "Gold";
			                m_LabelBossBonusType.text = "Gold";
			                break;
			            case eBonusType.ITEM:
			                m_LabelNormalBonusType.text = "Item";
					        m_LabelBossBonusType.text = "Item";
			                break;
			        }
				}
				else
				{
				}
			break;
	    
	    }
	}
}
