public enum eCharacterStateType
{
	eNone,
	eRest,
	eBattle,
	eTrading,
	eConsignment_Shopping,
	eMotion,
	eAFK,
	eFishing,
	eNormalBattle,
	ePvpBattle,
	eGuildColisseumBattle_Aggressor,
}
