public enum ServerCheckState
{
	Complete,
	Maintenance,
	Approve,
}
