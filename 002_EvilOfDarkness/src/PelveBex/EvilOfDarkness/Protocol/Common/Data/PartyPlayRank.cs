/*
 * Holds a party-play rank entry and the reward tied to a rank type. The two classes store the rank
 * type differently. PartyPlayRank narrows it to a signed byte, while PartyPlayRankReward keeps the
 * ePartyPlayRankType enum itself.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class PartyPlayRank
	{
		/// <summary>
		/// Readers must cast this back to ePartyPlayRankType. Values outside the SByte range would
		/// not fit.
		/// </summary>
		public SByte rankType;
		public Int32 ranking;

		public PartyPlayRank()
		{
		}

		public PartyPlayRank(ePartyPlayRankType rankType, Int32 ranking)
		{
			this.rankType = (SByte)rankType;
			this.ranking = ranking;
		}
	}


	public sealed class PartyPlayRankReward
	{
		/// <summary>
		/// Unlike PartyPlayRank, this field keeps the enum type, so no cast is needed.
		/// </summary>
		public ePartyPlayRankType rankType;
		public EquipmentItem[] rewardEquipments;
		public Worth[] rewardWorthes;

		public PartyPlayRankReward()
		{
		}

		/// <summary>
		/// Both arrays are stored by reference and may be null.
		/// </summary>
		public PartyPlayRankReward(ePartyPlayRankType rankType, EquipmentItem[] rewardEquipments, Worth[] rewardWorthes)
		{
			this.rankType = rankType;
			this.rewardEquipments = rewardEquipments;
			this.rewardWorthes = rewardWorthes;
		}
	}
}
