/// <summary>
/// Five macro message slots, explicitly numbered 1 to 5, so none of them is 0.
/// </summary>
public enum eChatMsgMacroCheckType
{
	eInputMacroMessage1 = 1,
	eInputMacroMessage2 = 2,
	eInputMacroMessage3 = 3,
	eInputMacroMessage4 = 4,
	eInputMacroMessage5 = 5,
}
