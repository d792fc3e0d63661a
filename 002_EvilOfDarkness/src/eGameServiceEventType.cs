/// <summary>
/// Service event kinds numbered implicitly from None at 0, with EXP as an alias of Exp; inserting a
/// member shifts every later value.
/// </summary>
public enum eGameServiceEventType
{
	None = 0,

	//===================================================
	// 플레이어에게 영향을 주는 이벤트
	//===================================================
	ExtraMoneyGamePlayProduct,

	ExtraAdmissionProduct,

	SaleMoneyGamePlayProduct,

	SaleAdmissionProduct,

	SaleEquipmentItemEnhancmentCost,

	SaleEquipmentItemPromotionCost,

	SaleEquipmentItemCompositionCost,

	SaleChangeItemOptionCost,

	IncreaseWeeklyStageEntranceCount,

	IncreaseRiftStageEntranceCount,

	IncreaseGainExperienceAmountInStage,

	IncreaseGainMoneyGamePlayAmountInStage,
	/// <summary>
	/// Numbering continues unbroken, so EnchantCost_Negation is 13 and stage_weekly_event is 26.
	/// </summary>
	EnchantCost_Negation,
	Gold,
	GoldBuy,
	AdmissionBuy,
	AdmissionExchage,
	Exp,
	GoldExchage,
	ItemCompositeGoldDiscount,
	ItemPromotion,
	EnhancementCost,
	ExpIncrease,
	Gemestone,
	GoldIncrease,
	stage_weekly_event,
	// names callers use for the members above
	EXP = Exp,
}
