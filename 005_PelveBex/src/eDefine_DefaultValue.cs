using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// DefaultValue table keys under the names the dungeon entrance uses; the keys are those of DefaultValueDefine.
/// </summary>
public enum eDefine_DefaultValue
{
	ELITE_DUNGEON_RESET_COUNT = DefaultValueDefine.EntryLimitCount_Elite,
	DEFAULT_GUARDIAN_MAX_LEVEL = DefaultValueDefine.MaxGDLv,
	RIFT_GRADE = DefaultValueDefine.MaxDungeonStepCount,
}
