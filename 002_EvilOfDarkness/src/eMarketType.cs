/// <summary>
/// Store kinds from Invalid at -1; the aliases share numbers, so ToString on such a value may
/// return any of its aliases.
/// </summary>
public enum eMarketType
{
	Invalid = -1,

	Playstore,

	Appstore,

	OneStore,
	UNUSE,
	UnityPurchase,
	// names callers use for the members above
	None = Invalid,
	INVALID = Invalid,
	Null = Invalid,
	NONE = Invalid,
	GOOGLE_PLAY = Playstore,
	GooglePlay = Playstore,
	Google = Playstore,
	GOOGLE = Playstore,
	APPLE_APPSTORE = Appstore,
	AppStore = Appstore,
	Ios = Appstore,
	APPLE = Appstore,
	ONE_STORE = OneStore,
	ONE = OneStore,
}
