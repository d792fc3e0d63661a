/// <summary>
/// Billing states numbered 0 to 4 in declaration order, with None as the default.
/// </summary>
public enum eBillingState
{
	None,
	WaitForAuthorize,
	AuthorizeComplete,
	ProvideComplete,
	OperatorProvide
}
