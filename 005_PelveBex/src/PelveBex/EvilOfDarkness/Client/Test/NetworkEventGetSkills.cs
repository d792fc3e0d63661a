/*
 * Runs one GAME_GetSkills exchange for a test object and logs every skill in the reply. The
 * constructor looks up the protocol's handler through EodNetworkManager. SetupTransfer wires that
 * handler's OnTransfer and OnComplete delegates to this object's inherited callbacks, so the
 * handler calls Transfer to fill the request and Complete with the result. Complete routes nonzero
 * results to Error; on success it builds one text block and passes it to Log once.
 */
using UnityEngine;
using System.Text;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetSkills;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public sealed class NetworkEventGetSkills : NetworkEvent<Request, Response>
	{
		/// <summary>
		/// Transfer copies this into the request; it stays 0 unless the caller sets it first.
		/// </summary>
		public ulong characterID = 0;

		/// <summary>
		/// Shorter overloads default index to -1, key to an empty string and the condition to null.
		/// </summary>
		public NetworkEventGetSkills(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
		public NetworkEventGetSkills(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
		public NetworkEventGetSkills(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
		public NetworkEventGetSkills(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
		public NetworkEventGetSkills(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
		public NetworkEventGetSkills(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
		public NetworkEventGetSkills(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
		public NetworkEventGetSkills(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition)
		: base(testObject)
		{
			this.index = index;
			this.key = key;
			this.transferCondition = transferCondition;

			this.Clear();
			networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetSkillsEvent>(eProtocolCode.GAME_GetSkills);
		}

		protected override void SetupTransfer()
		{
			if (this.networkEventhandler == null)
			{
				networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<GetSkillsEvent>(eProtocolCode.GAME_GetSkills);
			}

			GetSkillsEvent eventHandler = this.networkEventhandler as GetSkillsEvent;
			// Assignment overwrites any delegates already on the handler. A handler of another
			// type makes the as cast null, and this line then throws.
			eventHandler.OnTransfer = this.OnTransfer;
			eventHandler.OnComplete = this.OnComplete;
		}

		protected override void Transfer(Request request)
		{
			request.authenticationNumber = this.authenticationNumber;
			request.characterId = this.characterID;
		}

		protected override void Complete(int result, Response response)
		{
			if (result != 0)
			{
				this.Error(result, response);
				return;
			}

			// A successful result with no response returns before anything is logged.
			if (response == null) return;
			StringBuilder strbuilder = new StringBuilder();
			strbuilder.AppendLine("[ Response ] : Success");
			strbuilder.AppendLine("********** 플레이어 캐릭터의 전체 스킬 정보 수신 **********");
			strbuilder.AppendLine("전체 스킬 정보 :  ");
			if (response.skills != null)
			{
				// The logged index is the array position, counted before null entries are skipped.
				// For skills [A, null, B], the log shows indexes 0 and 2.
				for (int i = 0; i < response.skills.Length; i++)
				{
					Protocol.Common.Data.Skill skill = response.skills[i];
					if(skill == null) {
					    continue;
					}
					strbuilder.AppendLine("[Index] : " + i + " [SkillCode] : " + skill.skillCode + " [SkillLevel] : " + skill.level + " [SkillLane] : " + skill.skillLane + " [SlotIndex] : " + skill.slotIndex);
				}
			}
			Log(strbuilder.ToString());
		}

		protected override void Error(int result, Response response)
		{
			int error = result;
		}
	}
}
