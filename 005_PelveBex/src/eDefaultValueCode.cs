/// <summary> Default-value codes: each member carries its code in its name (D1005010_… is 1005010). </summary>
public enum eDefaultValueCode
{
	D1005010_Servant_2ndSlotOpenLevel = 1005010,
	D1005011_Servant_3rdSlotOpenLevel = 1005011,
}
