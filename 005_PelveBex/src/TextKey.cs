/// <summary>
/// Text-table codes of the guardian stone and material windows' texts.
/// The table's numbers for these names are not in the sources, so they take a block of their own (9903xxx).
/// </summary>
public static class TextKey
{
	public const int EquipGuardianStone = 9903001;
	public const int GetGuardianStoneDesc = 9903002;
	public const int MoveTranscendenceDungeon = 9903003;
	public const int NotExistEquipGuardianStone = 9903004;
	public const int NotExistGuardianStone = 9903005;
	public const int PossesionMaterial = 9903006;
	public const int RequireTranscendenceDungeonLevelValue = 9903007;
}
