/*
 * Fills in and answers a popup that resets an elite stage's entrance count. The caller passes a
 * stage code to SetEodUIEliteStageInitLimitCountPopup. That call loads the localized captions,
 * then finds how many resets the selected character has already made on that stage. The gem price
 * grows with that count, and the price and count are written to labels. The OK and Cancel buttons
 * only forward the choice to m_mainParent.
 */
using UnityEngine;


public sealed class EodUIEliteStageInitLimitCountPopup : MonoBehaviour
{
	//Parent class
	public EodUIStageInformationPopup m_mainParent;
	
	public UILabel		labelEntranceCountInitTitle;
	public UILabel		labelEntranceCountInitDesc;
	public UILabel		labelGemPrice;
	public UILabel		labelBtnEntranceCountInitOK;
	public UILabel		labelBtnEntranceCountInitCancel;
	public UILabel		labelTodayInitCountDesc;
	
	
	//변수들 
	public int	m_GeneralTypeCode;
	/// <summary>
	/// Holds the price last computed by SetEliteStageLimitCountInitPrice. It keeps its old value if
	/// either default-value row is missing.
	/// </summary>
	public int	m_EntranceInitGemPrice;
	
	void Awake ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Initialize()
	{
		InitializeText();
	}

	private void InitializeText()
	{
		labelEntranceCountInitTitle.text	= string.Empty;
		labelEntranceCountInitDesc.text		= string.Empty;
		labelBtnEntranceCountInitOK.text	= string.Empty;
		labelBtnEntranceCountInitCancel.text= string.Empty;

		labelEntranceCountInitTitle.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(237);
		labelEntranceCountInitDesc.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(148);
		labelBtnEntranceCountInitOK.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
		labelBtnEntranceCountInitCancel.text= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086);
	}
	
	public void SetEodUIEliteStageInitLimitCountPopup(int nGeneralTypeCode)
	{
		// The code is stored before pricing because SetEliteStageLimitCountInitPrice reads
		// m_GeneralTypeCode.
		Initialize();
		
		m_GeneralTypeCode = nGeneralTypeCode;
		SetEliteStageLimitCountInitPrice();
	}


	public void SetEliteStageLimitCountInitPrice()
	{
		// Stays 0 when the character, the elite stage row or the character's record for that stage
		// is missing, so the reset is priced as a first reset.
		int nCurrentResetCount = 0;
		
		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(characterInfo  != null)
		{
			//선택 번호에 따른 리셋카운트 가져옴.
			PelveBex.EvilOfDarkness.GameDatascript.EliteStage eliteStageInfo = EodGameDatascriptManager.Get.EliteStageTable.GetData(m_GeneralTypeCode);
			if(eliteStageInfo != null)
			{
				PelveBex.EvilOfDarkness.Data.StageInfo stageInfo = characterInfo.FindEliteStage(eliteStageInfo.actNumber, eliteStageInfo.stageNumberInAct);
				if(stageInfo != null)
				{
					nCurrentResetCount = stageInfo.resetCount; //x회 초기화 중
				}
			}
		}
		
		// Two default-value rows are read. The first gives the per-reset gem base. The second is
		// shown next to the current reset count in the description.
		PelveBex.EvilOfDarkness.GameDatascript.DefaultValue defaultValueInfo	= EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000011);
		PelveBex.EvilOfDarkness.GameDatascript.DefaultValue defaultValueInitCountInfo	= EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014011);
		if(defaultValueInfo != null && defaultValueInitCountInfo != null)
		{
			// The price grows linearly with resets already made. With a base of 50 and 2 earlier
			// resets, the price is 50 * (2 + 1) = 150. The table value is truncated to int before
			// multiplying.
			m_EntranceInitGemPrice = (int)defaultValueInfo.value * (nCurrentResetCount + 1); //초기화 비용 값
			labelGemPrice.text = m_EntranceInitGemPrice.ToString();
			
			// The localized text serves as a format string that receives the current reset count
			// and the second default value.
			labelTodayInitCountDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21185), nCurrentResetCount, defaultValueInitCountInfo.value); //x회 초기화 중
		}
	}
	
	// 초기화 횟수 초기화 팝업 윈도우 End

	public void OnClickInitEntranceCountOk()
	{
		// As in the cancel handler, a tap made with more than one finger is dropped before it
		// reaches the parent.
		if(Input.touchCount > 1)
		{ return;	}
		
		m_mainParent.OnClickInitEntranceCountOk();
	}
	
	public void OnClickInitEntranceCountCancel()
	{
		if(Input.touchCount > 1)
		{ return;	}
		
		m_mainParent.OnClickInitEntranceCountCancel();
	}
}
