public enum eActState
{
	eActState_Wait,
}
