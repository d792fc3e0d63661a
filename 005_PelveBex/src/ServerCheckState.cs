/// <summary>
/// Server state column of the CDN config row (CCdnFileLoader.ServerCheckState): 0 open, 1 under
/// maintenance, 2 under store review.
/// </summary>
public enum ServerCheckState
{
	Complete,
	Maintenance,
	Approve,
}
