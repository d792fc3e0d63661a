public enum EActiveState
{
	Hit = 8, // EodEntity.eState.Hit, as ActiveState holds it
}
