/// <summary> Text codes: each member carries its code in its name (U57005_… is 57005). </summary>
public enum eTextCode
{
	U57009_BaseAbility = 57009,
	U57010_AbilityImprove = 57010,
	U57011_SkillInfo = 57011,
	U57012_Hp = 57012,
	U57013_Attack = 57013,
	U57014_Defence = 57014,
	U57015_ImprovedHp = 57015,
	U57016_ImprovedAttack = 57016,
	U57017_ImprovedDefence = 57017,
	U57005_DetailInfo = 57005,
	U57006_Levelup = 57006,
	S137_SMT_MsgServant_PieceNotEnough = 137,
	U57008_Promotion = 57008,
	U57007_Summon = 57007,
}
