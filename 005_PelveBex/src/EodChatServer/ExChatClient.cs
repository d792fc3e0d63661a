/*
 * Receives chat-server packets through overrides of TcpEodChatClient callbacks. Each handler
 * passes its packet to the EodNetReceveManager singleton with the RP_Enum value that names its
 * type, so the consumer can tell queued packets apart. Chat, channel, server-list, guild and user
 * move/data handlers first check mErrCode and drop the packet when it is above zero. Ping, server
 * state, party and occupation invites, user state, system, notify and block packets are queued
 * without that check. vfChannelLeave queues nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using EodNet;
using WelraRel;

namespace EodChatServer
{
    /// <summary>
    /// 채팅서버 수신 처리
    /// </summary>
    public class ExChatClient : TcpEodChatClient
    {
        public ExChatClient()
            : base()
        {
        }


        /// <summary>
        /// Pings are queued as received; there is no error-code check here.
        /// </summary>
        public override void vfPing(RP_PING rp)
        {
            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_PING);
        }


        public override void vfServerState(RP_SC_SERVER_STATE rp)
        {
            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_SERVER_STATE);
        }

        /// <summary>
        /// A positive mErrCode returns before queuing, so a failed server-list reply never reaches
        /// the consumer. Zero and negative codes are passed on.
        /// </summary>
        public override void vfChatServerList(RP_SC_CHAT_SERVER_LIST rp)
        {
            if (rp.mErrCode > 0) {
                return;
            }

            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_CHAT_SERVER_LIST);
        }

        public override void vfChannelJoin(RP_SC_CHANNEL_JOIN rp)
        {
            if (rp.mErrCode > 0) {
                return;
            }

            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_CHANNEL_JOIN);
        }

        public override void vfChannelJoinUser(RP_SC_CHANNEL_JOIN_USER rp)
        {
            if (rp.mErrCode > 0) {
                return;
            }

            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_CHANNEL_JOIN_USER);
        }

        /// <summary>
        /// Queues nothing, so a consumer watching the queue gets no entry for this client's own
        /// leave. Other users' leaves arrive through vfChannelLeaveUser.
        /// </summary>
        public override void vfChannelLeave()
        {
        }

        public override void vfChannelLeaveUser(RP_SC_CHANNEL_LEAVE_USER rp)
        {
            if (rp.mErrCode > 0) {
                return;
            }

            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_CHANNEL_LEAVE_USER);
        }

        public override void vfChannelChat(RP_SC_CHANNEL_CHAT rp)
        {
            if (rp.mErrCode > 0) {
                return;
            }

            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_CHANNEL_CHAT);
        }

        public override void vfWhisper(RP_SC_WHISPER rp)
        {
            if (rp.mErrCode > 0) {
                return;
            }

            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_WHISPER);
        }

        public override void vfGuildChat(RP_SC_GUILD_CHAT rp)
        {
            if (rp.mErrCode > 0) {
                return;
            }

            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_GUILD_CHAT);

        }


        /// <summary>
        /// Queues a newly created RP_ChannelInfo instead of the received data. The queued entry
        /// therefore carries default field values under the RP_ChannelInfo tag.
        /// </summary>
        public override void vfChannelInfo(ref Dictionary<int, ChannelInfo> channels)
        {
            RP_ChannelInfo info = new RP_ChannelInfo();

            EodNetReceveManager.Get.AddRecevePacket(info, RP_Enum.RP_ChannelInfo);
        }

        public override void vfUserMove(RP_SC_USER_MOVE rp)
        {
            if (rp.mErrCode > 0) {
                return;
            }

            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_USER_MOVE);
        }

        public override void vfUserData(RP_SC_USER_DATA rp)
        {
            if (rp.mErrCode > 0) {
                return;
            }

            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_USER_DATA);
        }

        /// <summary>
        /// From here to the end of the class, handlers queue every packet whatever its mErrCode.
        /// Consumers of these types must check the code themselves when it matters.
        /// </summary>
        public override void vfPartyInvite(RP_SC_PARTY_INVITE rp)
        {
            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_PARTY_INVITE);
        }

        public override void vfOccupationInvite(RP_SC_OCCUPATION_INVITE rp)
        {
            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_OCCUPATION_INVITE);
        }

        public override void vfSetUserState(RP_SC_SET_USER_STATE rp)
        {
            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_SET_USER_STATE);
        }

        public override void vfUserSetUserState(RP_SC_USER_SET_USER_STATE rp)
        {
            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_USER_SET_USER_STATE);
        }

        public override void vfUserState(RP_SC_USER_STATE rp)
        {
            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_USER_STATE);
        }

        public override void vfSystemMsg(RP_SC_SYSTEM_MSG rp)
        {
            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_SYSTEM_MSG);
        }

        public override void vfNotifyMsg(RP_SC_NOTIFY_MSG rp)
        {
            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_NOTIFY_MSG);
        }

        public override void vfSystemBlockUser(WelraRel.RP_SC_SYSTEM_BLOCK_USER rp)
        {
            EodNetReceveManager.Get.AddRecevePacket(rp, RP_Enum.RP_SC_SYSTEM_BLOCK_USER);
        }
    }
}
