/*
 * Avatar-set picker used during character creation. SetAvatarSetSelect stores the current slot
 * number and class, fills the localized texts, then shows one slot per table row for that class
 * and hides the rest. Selection and closing are forwarded to m_MainParent.
 */
using System.Collections.Generic;
using UnityEngine;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;

public sealed class EodUIAvatarSetSelect : MonoBehaviour
{
	public EodUICharacterCreate m_MainParent = null;
	
	public List<EodUIAvatarSetSlot> listAvatarSetSlot = new List<EodUIAvatarSetSlot>();
	
	public UILabel labelSelectItemDesc = null;		// 선택 설명
	public UILabel labelBrnClose = null;			// 닫기
	public int nowAvatarSlotNumber = 0;
	public Character.eClass nowCharacterClass;
	
	private void Awake()
	{

	}

	private void Start()
	{
		
	}

	private void Update()
	{

	}

    public void Initialize()
    {
		InitializeText();
	}

    private void InitializeText()
    {
		labelSelectItemDesc.text = string.Empty;
		labelBrnClose.text = string.Empty;

		labelSelectItemDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 37 );//아바타 세트를 선택하세요.
		labelBrnClose.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 5036 );//닫기
	}

	/// <summary>
	/// The slot list must hold at least as many entries as there are table rows for the class,
	/// otherwise indexing past its end throws.
	/// </summary>
	public void InitializeAvatarSetSlot()
	{
		// 모두 끄고
		foreach( var peData in listAvatarSetSlot )
		{
			NGUITools.SetActive(peData.gameObject, false);			
		}
		
		var listTabelData = EodGameDatascriptManager.Get.AvatarSetTable.GetDatas(nowCharacterClass);
        var nCount = listTabelData.Count;
        for (int i = 0; i < nCount; i++ )
        {
			// 필요한 것 만 켠다.
			NGUITools.SetActive(listAvatarSetSlot[i].gameObject, true);			
			listAvatarSetSlot[i].SetAvatarSetSlot(listTabelData[i]);
		}
	}
	
	public void SetAvatarSetSelect(int nNowSlotNumber, Character.eClass eCharacterClass)
	{
		// Set before the slots are filled, because each slot compares its index with
		// nowAvatarSlotNumber when it draws its check mark.
		nowAvatarSlotNumber = nNowSlotNumber;
		nowCharacterClass = eCharacterClass;
		Initialize();
		InitializeAvatarSetSlot();
	}
	
	public void SetSelectAvatarSet(int nSlotNumber)
	{
		m_MainParent.SetSelectAvatarSet(nSlotNumber);
	}
	
	public void OnClose()
	{
		m_MainParent.ActiveEquipAvatarWindow(false);
	}
}
