/// <summary>
/// Top-level achievement groups. 0 is Invalid.
/// </summary>
public enum eAchievementGroupHigh
{
	Invalid = 0,
	GameMode,				//게임모드
	EquipmentItem,			// 장비아이템
	GetItem,				//아이템획득
	AttainLevel,			// 레벨도달
	EnhanceSkill,			// 스킬강화
	UpgradeGuardianStone,	//가디언석승급
	Achievement,			// 업적달성
	FirstAccomplishment,		// 최초완료
	COLOSSEUM,
	COUNT_SUM,
	CRACK,
	EVOLUTION,
	GUARDIAN,
	LIMITUPGRADE,
	LOTTOCHAR,
	UPGRADE,
};
