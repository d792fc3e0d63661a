/// <summary>
/// Difference between the stage grade and a guardian stone's level, as rows of the stone upgrade table.
/// </summary>
public enum eGDStoneUpgradeStepType
{
	Default = -5,
	Minus4 = -4,
	Minus3 = -3,
	Minus2 = -2,
	Minus1 = -1,
	Zero = 0,
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4,
}
