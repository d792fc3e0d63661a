/*
 * A popup that lists the crafting materials the selected character holds. Awake records the scroll
 * panel's starting position and clip offset. SetPossesionMaterialPopup fills the title label,
 * destroys the existing slots and clones one slot per material item the character reports. It then
 * puts the panel back to the values saved in Awake, so the list reopens at its start. Closing
 * leaves the current state through the state manager.
 */
using UnityEngine;

using System.Collections.Generic;    //List를 사용하기 위해서 사용함

using PelveBex.EvilOfDarkness.Data;                       // 같은 서버 끼리 묶어 프로젝트 한다.
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIPossesionMaterialPopup : MonoBehaviour
{
	public List<EodUIPossesionMaterialSlot> m_possesionMaterialSlotList = new List<EodUIPossesionMaterialSlot>();
	public EodUIItemCraftWindow m_mainParent;

	public UIPanel 	craftMaterialPanel;
	public UITable 	 	craftMaterialTable;

	
	/// <summary>
	/// Saved once in Awake and written back by InitCraftMaterialPanelPosition each time the list is
	/// rebuilt.
	/// </summary>
	private Vector2 	craftMaterialPanelPosition;
	private Vector2		craftMaterialPanelOffset;

	public UILabel m_labelPossesionMaterial;

	// Use this for initialization
	void Awake()
	{
		craftMaterialPanelPosition = craftMaterialPanel.transform.localPosition;
		craftMaterialPanelOffset = craftMaterialPanel.clipOffset;
	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DeletePossesionMaterialSlot()
	{
		for( int i = 0 ; i < m_possesionMaterialSlotList.Count ; ++i )
		{
			// DestroyImmediate removes the old slots at once instead of at frame end, so the table
			// does not lay them out together with the new ones.
			DestroyImmediate( m_possesionMaterialSlotList[i].gameObject );
		}
		// Emptied after destruction so the list holds only the slots built next.
		m_possesionMaterialSlotList.Clear();
	}

	// 초기 세팅
	public void Initialize()
	{
		InitializeText();
	}

	private void InitializeText()
	{
		m_labelPossesionMaterial.text = string.Empty;
		m_labelPossesionMaterial.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextKey.PossesionMaterial);
	}

	private void InitCraftMaterialPanelPosition()
	{
		craftMaterialPanel.transform.localPosition = craftMaterialPanelPosition;
		craftMaterialPanel.clipOffset = craftMaterialPanelOffset;

		//	액티브 off 상태에서 이 부분을 실행하면 로그가 남으므로 애니메이션 끝나고 여기로 들어오니 안전하겠지?
		SpringPanel script = craftMaterialPanel.GetComponent<SpringPanel>();
		if( script != null )
		{
			script.enabled = false;
		}
		craftMaterialTable.repositionNow = true;
	}

	void CreateCraftMaterialItemSlot()
	{
		DeletePossesionMaterialSlot();

		CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if( info != null )
		{
			GameObject obj = EodUIManager.Get.CreateSubUI("PossesionMaterialSlot");
			if( obj == null )
				return;

			// Only material-type items are listed, one slot per entry returned.
			List<ItemInfo> list = info.GetWorthesListByTypeAndCount(eEquipType.Material);
			for ( int i = 0 ; i < list.Count ; ++i )
			{
				GameObject slotObj = NGUITools.AddChild(craftMaterialTable.gameObject, obj);
				EodUIPossesionMaterialSlot slot = slotObj.GetComponent<EodUIPossesionMaterialSlot>();
				slot.SetPossesionMaterialSlot(list[i]);
				slot.transform.localPosition = Vector3.zero;
				slot.transform.localRotation = Quaternion.identity;
				slot.transform.localScale = Vector3.one;
				m_possesionMaterialSlotList.Add(slot);

				// Asks the table to lay out its children again so each added slot is positioned.
				craftMaterialTable.repositionNow = true;
			}
			craftMaterialTable.repositionNow = true;
			
			// Runs after the slots are built, so the table repositions with the new contents at
			// the restored scroll position.
			InitCraftMaterialPanelPosition();
		}
		else
		{
		}
	}

	public void SetPossesionMaterialPopup()
	{
		Initialize();

		CreateCraftMaterialItemSlot();
	}

	public void OnClickClose()
	{
		// A tap made while more than one finger touches the screen is ignored.
		if( Input.touchCount > 1 )
			return;

		EodStateManager.Get.OutState();
	}

}
