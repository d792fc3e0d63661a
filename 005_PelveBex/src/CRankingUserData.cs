using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;


/// <summary>
/// One ranking row. rank_no and rank_point are long, the win and loss counts are int, and
/// inven_data stays null until assigned.
/// </summary>
[System.Serializable]
public class CRankingUserData
{
	public string		nick = string.Empty;		//유저 닉네임..	
	
	public int			char_code;
	public int			class_type;
	public int			lv;
	public int			gd_lv;
	public int			step;
	public int			play_time;				

	public long			rank_no;
	public long			rank_point;					//랭킹 포인트..
	public int			win_tot;					//승리 횟수
	public int			loss_tot;					//패배 횟수
	public byte[]		inven_data;					//인벤 정보....
}
