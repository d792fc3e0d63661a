/// <summary>
/// Mission kinds; AddFriend is the only member, with value 0.
/// </summary>
public enum eMissionType
{
	AddFriend,
}
