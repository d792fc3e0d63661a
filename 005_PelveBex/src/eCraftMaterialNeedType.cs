/// <summary>
/// Why a craft material slot lists its item: 1 is a material needed to craft.
/// </summary>
public enum eCraftMaterialNeedType
{
	eCreateNeed_Material = 1,
}
