/*
 * Text keys for popups; each value is its constant name prefixed with "popup_".
 */
namespace PelveBex.EvilOfDarkness.Client.Define
{
	public static class TextKeyName
	{
		public const string BuyProductFail					= "popup_BuyProductFail";
		public const string StageFailed						= "popup_StageFailed";
		public const string ConfirmToBuyProduct				= "popup_ConfirmToBuyProduct";
	}
}
