/*
 * Wraps the toggle-skill game request for the test harness. Public fields hold the character,
 * skill code, lane and slot, and Transfer copies them, along with the inherited authentication
 * number, into the request. The protocol handler is looked up by protocol code in the constructor
 * and again in SetupTransfer if that first lookup gave null. SetupTransfer then hooks this
 * object's OnTransfer and OnComplete onto the handler.
 */
using System.Text;

using ToggleSkill = PelveBex.EvilOfDarkness.Protocol.Game.ToggleSkill;
using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventToggleSkill : NetworkEvent<ToggleSkill.Request, ToggleSkill.Response>
    {
        public ulong characterID;
        public int skillCode;
        public eSkillLane skillLane;
        /// <summary>
        /// Each shorter constructor chains to the four-argument one, using -1 for index, an empty
        /// key and no transfer condition.
        /// </summary>
        public NetworkEventToggleSkill(IEodTestBase testObject) : this(testObject, -1, string.Empty, null) { }
        public NetworkEventToggleSkill(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null) { }
        public NetworkEventToggleSkill(IEodTestBase testObject, string key) : this(testObject, -1, key, null) { }
        public NetworkEventToggleSkill(IEodTestBase testObject, ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition) { }
        public NetworkEventToggleSkill(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null) { }
        public NetworkEventToggleSkill(IEodTestBase testObject, int index, ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition) { }
        public NetworkEventToggleSkill(IEodTestBase testObject, string key, ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition) { }
        /// <summary>
        /// Keeps -1 when no slot is assigned, and Transfer sends that value unchanged.
        /// </summary>
        public int slotIndex = -1;
        public NetworkEventToggleSkill(IEodTestBase testObject, int index, string key, ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            Clear();

            networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleSkillEvent>(eProtocolCode.PROTOCOL_GAME_REQUEST_TOGGLE_SKILL_5302);
        }

        protected override void SetupTransfer()
        {
            if (networkEventhandler == null)
            {
                networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<ToggleSkillEvent>(eProtocolCode.PROTOCOL_GAME_REQUEST_TOGGLE_SKILL_5302);
            }

            // If the handler is not a ToggleSkillEvent, the as-cast yields null and the next
            // assignment throws.
            ToggleSkillEvent networkEvent = networkEventhandler as ToggleSkillEvent;
            networkEvent.OnTransfer = OnTransfer;
            networkEvent.OnComplete = OnComplete;
        }

        protected override void Transfer(ToggleSkill.Request request)
        {

            request.authenticationNumber = authenticationNumber;
            request.characterId = characterID;

            request.skillCode = skillCode;
            request.skillLane = (sbyte)skillLane;
            // Both casts are unchecked narrowing, so values outside -128 to 127 wrap around; for
            // example, slotIndex 200 is sent as -56.
            request.slotIndex = (sbyte)slotIndex;
        }

        /// <summary>
        /// A nonzero result goes to Error and stops there; a null response on success returns
        /// without building any text.
        /// </summary>
        protected override void Complete(int result, ToggleSkill.Response response)
        {
            if (result != 0)
            {
                Error(result, response);
                return;
            }

            if (response == null)
            {
                return;
            }

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("[ Response ] : Success");

            stringBuilder.AppendLine("********** 캐릭터 스킬 선택 **********");
            // The lane is cast back to eSkillLane so that its enum name is printed instead of the
            // raw sbyte.
            stringBuilder.AppendLine($"[SkillCode] : {response.skillCode}\r\n" +
                $"  [SkillLane] : {(eSkillLane)response.skillLane}\r\n" +
                $"  [SlotIndex] : {response.slotIndex}\r\n");
        }

        protected override void Error(int result, ToggleSkill.Response response)
        {
        }

    }

}
