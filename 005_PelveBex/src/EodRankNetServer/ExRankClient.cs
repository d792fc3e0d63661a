/*
 * Receives rank-server responses through overrides of EodRankClient and hands each one to
 * EodNetReceveManager.Get.AddRankRecevePacket, tagged with its matching RP_RankEnum value, so
 * later handling happens wherever that queue is read. The ping handler first resets
 * EodRankServerManager's join-check fields. A few handlers write diagnostic lines through the
 * optional mLogDelegate, using a reflection helper that turns an object's public fields into "name
 * : value" text. The connect and disconnect overrides do nothing.
 */
using System.Reflection;
using System.Text;
using WelraRel;
using EodNet;

using System.Linq;

namespace EodRankNetServer
{
    public class ExRankClient : EodNet.EodRankClient
    {
		public delegate void LogDelegate(string str);
		/// <summary>
		/// Optional sink used by Log; while it is null, every log line is dropped silently.
		/// </summary>
		public LogDelegate mLogDelegate;

		public int mKey;
		public string mName = string.Empty;
		
		public object JsonConvert
        {
            get;
			private set;
        }

		/// <summary>
		/// Collects public instance fields first and public properties after them, but writes text
		/// only for fields; a property adds nothing but its separator. A null data throws on
		/// GetType.
		/// </summary>
		public string ObjectToValueString<T>(T data)
		{
			StringBuilder sb = new StringBuilder();
			System.Type t = data.GetType();
			var Publics = from n in t.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>()
						  .Concat(t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>())
						  select n;
			MemberInfo[] mis = Publics.ToArray();
			int nCount = mis.Length;
			for (int i = 0; i < nCount; i++)
			{
				MemberInfo mi = mis[i];
				switch (mi.MemberType)
				{
					case MemberTypes.Field:
						{
							sb.AppendFormat("{0} : {1}", mi.Name, ((FieldInfo)mi).GetValue(data));
						}
						break;
					case MemberTypes.Property:
						break;
				}
				// The separator depends on the position in the member list, not on whether text
				// was written. For example, fields a=1 and b=2 plus one property give "a : 1, b :
				// 2, ".
				if (i + 1 < nCount)
				{
					sb.Append(", ");
				}
			}
			return sb.ToString();
		}

		private void Log(string str)
		{
			if(this.mLogDelegate == null)
			{
				return;
			}
			this.mLogDelegate(str);
		}
		public override void vfConnect()
        {
			
        }
        public override void vfDisconnect()
        {
			
		}

		public override void vfPing(RP_SC_RANK_PING rp)
		{
			// A ping reply resets the timeout flag and the elapsed timer and sets the joined flag
			// before the packet joins the queue like every other response.
			EodRankServerManager.Get.m_checkRankServerJoinOverTime = false;
			EodRankServerManager.Get.m_checkRankServerJoin = true;
			EodRankServerManager.Get.m_nowRankServerJoinOverTime = 0f;
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_RANK_PING);
		}

		public override void vfPvpRankUpdate(RP_SC_PVP_RANK_UPDATE rp)
		{
			string szLog = ObjectToValueString(rp.mMyRank);
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_PVP_RANK_UPDATE);
		}

		public override void vfPvpNickRank(RP_SC_PVP_NICK_RANK rp)
		{
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_PVP_NICK_RANK);
		}

		public override void vfPvpRangeRank(RP_SC_PVP_RANGE_RANK rp)
		{
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_PVP_RANGE_RANK);
		}

		public override void vfPvpFriendRank(RP_SC_PVP_FRIEND_RANK rp)
		{
			foreach (PvpUserData prr in rp.mRanks)
			{
				// Writes one line per ranked user, led by its rank_no, and only when mLogDelegate
				// is set; the packet is then queued unchanged.
				Log(", no= " + prr.rank_no + ", " + ObjectToValueString(prr));
			}
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_PVP_FRIEND_RANK);
		}

		public override void vfPvpLastWeekRank(RP_SC_PVP_LAST_WEEK_RANK rp)
		{
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_PVP_LAST_WEEK_RANK);
		}

		public override void vfPvpMyNickRank(RP_SC_PVP_MYNICK_RANK rp)
		{
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_PVP_MYNICK_RANK);
		}

		public override void vfPvpTranscendSoloRankUpdate(RP_SC_TRANSCEND_SOLO_RANK_UPDATE rp)
		{
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_TRANSCEND_SOLO_RANK_UPDATE);
		}

		public override void vfPvpTranscendSoloNickRank(RP_SC_TRANSCEND_SOLO_NICK_RANK rp)
		{
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_TRANSCEND_SOLO_NICK_RANK);
		}

		public override void vfPvpTranscendSoloRangeRank(RP_SC_TRANSCEND_SOLO_RANGE_RANK rp)
		{
			foreach (TranscendUserData tud in rp.mRanks)
			{
			}
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_TRANSCEND_SOLO_RANGE_RANK);
		}

		public override void vfPvpTranscendPartyRankUpdate(RP_SC_TRANSCEND_PARTY_RANK_UPDATE rp)
		{
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_TRANSCEND_PARTY_RANK_UPDATE);
		}

		public override void vfPvpTranscendPartyNickRank(RP_SC_TRANSCEND_PARTY_NICK_RANK rp)
		{
			// rp.mRank must be non-null and every member's inven_data must be set, or reading
			// Length throws before the packet is queued.
			foreach (RqTranscendPartyUserData data in rp.mRank.party_members)
			{
				Log(", member= " + data.nick + ", inven_data= " + data.inven_data.Length);
			}
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_TRANSCEND_PARTY_NICK_RANK);
		}

		public override void vfPvpTranscendPartyRangeRank(RP_SC_TRANSCEND_PARTY_RANGE_RANK rp)
		{
			string szLog = string.Empty;
			foreach (TranscendPartyData data in rp.mRanks)
			{
				szLog =
					"rank= " + data.rank + ", step= " + data.step + ", time= " + data.play_time
				  ;
				foreach (RqTranscendPartyUserData pardata in data.party_members)
				{
				}
			}
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_TRANSCEND_PARTY_RANGE_RANK);
		}

		public override void vfOccupationRecord(RP_SC_OCCUPATION_RECORD rp)
		{
			EodNetReceveManager.Get.AddRankRecevePacket(rp, RP_RankEnum.RP_SC_OCCUPATION_RECORD);
		}
	}
}
