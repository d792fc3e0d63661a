/// <summary>
/// Ways a stage can yield an item, numbered from 0 in declaration order, so inserting a member
/// shifts every later value.
/// </summary>
public enum eAcquisitionRouteStageType
{
	eStageType_Npc_Store,
	eStageType_Industrial_Facilities,
	eStageType_Drop_Normal,
	eStageType_Drop_Mimicry,
	eStageType_Drop_Transformation,
	eStageType_Drop_Possession,
	eStageType_Lorvitor_Spell_Book,
	eStageType_Target_Search,
	eStageType_Event_Item_Skill,
	eStageType_Event_Continues,
	eStageType_Powder_Item,
}
