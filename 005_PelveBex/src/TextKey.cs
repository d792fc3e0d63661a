/// <summary>
/// Text-table codes of the guardian stone and material windows' texts.
/// </summary>
public static class TextKey
{
	public const int EquipGuardianStone = 1;
	public const int GetGuardianStoneDesc = 2;
	public const int MoveTranscendenceDungeon = 3;
	public const int NotExistEquipGuardianStone = 4;
	public const int NotExistGuardianStone = 5;
	public const int PossesionMaterial = 6;
	public const int RequireTranscendenceDungeonLevelValue = 7;
}
