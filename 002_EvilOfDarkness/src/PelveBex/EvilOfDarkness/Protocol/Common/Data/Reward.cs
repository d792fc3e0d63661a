/*
 * Groups a reward as arrays of equipment items and worth values, either of which may be null.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public class Reward
	{
		public EquipmentItem[] rewardEquipments;
		public Worth[] rewardWorthes;

		public Reward()
		{
		}

		/// <summary>
		/// Both arrays are stored by reference, not copied.
		/// </summary>
		public Reward(EquipmentItem[] rewardEquipments, Worth[] rewardWorthes)
		{
			this.rewardEquipments = rewardEquipments;
			this.rewardWorthes = rewardWorthes;
		}
	}
}
