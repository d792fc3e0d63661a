/// <summary>
/// Consumable effects: None is -1, HpHeal 0, StmHeal 1 and DualHeal 2.
/// </summary>
public enum eConsumeType
{
	None = -1,
	HpHeal = 0,
	StmHeal,
	DualHeal,
}
