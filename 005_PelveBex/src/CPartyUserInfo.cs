using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;


/// <summary>
/// One party member. gd_lv starts at 1, while the other numeric fields start at 0.
/// </summary>
public class CPartyUserInfo
{
	public string		nick = string.Empty;						//유저 닉네임..
	public int			gd_lv = 1;
	public int			char_class;										//캐릭터 클래스
	public int			char_code;										//캐릭터 생성 코드...
	public int			lv;											//캐릭터 레벨..
}
