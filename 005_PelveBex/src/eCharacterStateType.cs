/// <summary>
/// States shown under a user name (EodUserName.SetUserState), numbered in declaration order.
/// </summary>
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
