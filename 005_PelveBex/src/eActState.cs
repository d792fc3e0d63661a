public enum eActState
{
	eActState_Wait = 2, // EodEntity.eState.Idle, as ActiveState holds it
}
