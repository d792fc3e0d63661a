namespace PelveBex.EvilOfDarkness.Data
{
	using PelveBex.EvilOfDarkness.GameDatascript;
	using System.Collections.Generic;

	/// <summary>
	/// [ 칭호별 load ] 유저가 보유한 외형, 장비, 수호석, 스킬, 세트효과
	/// </summary>
	[System.Serializable]
	public sealed class RankUserInvenItemData
	{
		#region public - variables

		// 캐릭터 플레이 진행 길드 이름
		public string strGuildName = string.Empty;

		// 보유하고 있는 아바타 리스트
		public List<AvatarInfo> AvatarRack = new List<AvatarInfo>();
		// 보유하고 있는 장비 리스트
		public List<ItemInfo> ItemRack = new List<ItemInfo>();
		// 보유하고 있는 수호석 리스트
		public List<ItemInfo> GuardianStones = new List<ItemInfo>();
		// 보유하고 있는 액티브 스킬 리스트
		public List<SkillInfo> ActiveSkillRack = new List<SkillInfo>();
		// 보유하고 있는 패시브 스킬 리스트
		public List<SkillInfo> PassiveSkillRack = new List<SkillInfo>();
		// 보유하고 있는 수호자 스킬 리스트
		public List<SkillInfo> GuardianSkillRack = new List<SkillInfo>();
		// 아바타로 적용되는 세트 이펙트 리스트
		public List<OptionData> SetItemEffectRack = new List<OptionData>();

		#endregion // public - variables
	}
}
