/*
 * Turns the party client's virtual callbacks into queued events: each override hands its packet to
 * the EodNetReceveManager singleton along with an RP_PartyEnum tag that names its kind. Connect
 * and disconnect carry no server payload, so an empty RP_PARTY_BASE is created just to carry their
 * tag. Apart from a filter on user-join data, each override queues its packet unchanged and
 * returns. Logging goes through an optional delegate that callers may set.
 */
using System;
using EodPartyClientServer;
using EodNet;
using WelraRel;

namespace EodPartyClientServer
{
    public class ExPartyClient : EodPartyClient
    {
        public delegate void LogDelegate( string str );

        /// <summary>
        /// Optional sink set from outside; while it is null, Log discards its messages instead of
        /// throwing.
        /// </summary>
        public ExPartyClient.LogDelegate mLogDelegate;
        public int mKey;
        public string mName = string.Empty;

        void Log( String str )
        {
            if ( mLogDelegate == null )
                return;
            else
                mLogDelegate( str );
        }

        /// <summary>
        /// The new RP_PARTY_BASE holds no data; only the RP_CONNECT tag tells the queue's reader
        /// that the link came up.
        /// </summary>
        public override void vfConnect()
        {
            RP_PARTY_BASE rp = new RP_PARTY_BASE();
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_CONNECT);
        }

        /// <summary>
        /// Same pattern as vfConnect: an empty packet is queued only for the RP_DISCONNECT tag.
        /// </summary>
        public override void vfDisconnect()
        {
            RP_PARTY_BASE rp = new RP_PARTY_BASE();
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_DISCONNECT);
        }

        /// <summary>
        /// Ping packets are queued here and not answered in this class.
        /// </summary>
        public override void vfPing( RP_SC_PING rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PING);
        }
        
        public override void vfPartyServerList(RP_SC_PARTY_SERVER_LIST rp)
        {
            foreach ( PartyServerInfo info in rp.mPartyServerList )
            {
            }

            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PARTY_SERVER_LIST);
        }

        public override void vfPartyJoin(RP_SC_PARTY_JOIN rp)
        {
            // Replies are queued whether or not err_code is zero, so the game also sees a failed
            // join.
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PARTY_JOIN);
        }

        public override void vfUserPartyJoin(RP_SC_USER_PARTY_JOIN rp)
        {
            // Both tests are needed, because && stops before reading Length when mUserData is
            // null. A notice with null or zero-length user data is dropped silently, so a join
            // that carries new byte[0] never reaches the queue.
            if (rp.mUserData != null && rp.mUserData.Length > 0)
            {
                EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_USER_PARTY_JOIN);
            }
        }

        public override void vfPartyComplete( RP_SC_PARTY_COMPLETE rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PARTY_COMPLETE);
        }

        public override void vfPartyReadyComplete(RP_SC_PARTY_READY_COMPLETE rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PARTY_READY_COMPLETE);
        }

        public override void vfUserPartyReadyComplete(RP_SC_USER_PARTY_READY_COMPLETE rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_USER_PARTY_READY_COMPLETE);
        }

        public override void vfPartyPlayStart(RP_SC_PARTY_PLAY_START rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PARTY_PLAY_START);
        }

        public override void vfPartyPlayData(RP_SC_PARTY_PLAY_DATA rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PARTY_PLAY_DATA);
        }

        public override void vfInvitePartyCreate(RP_SC_INVITE_PARTY_CREATE rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_INVITE_PARTY_CREATE);
        }

        public override void vfInvitePartyJoin(RP_SC_INVITE_PARTY_JOIN rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_INVITE_PARTY_JOIN);
        }

        public override void vfIngPartyJoin(RP_SC_ING_PARTY_JOIN rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_ING_PARTY_JOIN);
        }

        public override void vfUserIngPartyJoin(RP_SC_USER_ING_PARTY_JOIN rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_USER_ING_PARTY_JOIN);
        }

        public override void vfPartyKick(RP_SC_PARTY_KICK rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PARTY_KICK);
        }

        public override void vfUserPartyKick(RP_SC_USER_PARTY_KICK rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_USER_PARTY_KICK);
        }

        public override void vfPartyClear(RP_SC_PARTY_CLEAR rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PARTY_CLEAR);
        }

        public override void vfUserPartyClear(RP_SC_USER_PARTY_CLEAR rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_USER_PARTY_CLEAR);
        }

        /// <summary>
        /// Queued under the same RP_SC_PARTY_COMPLETE tag and packet type as vfPartyComplete, so a
        /// reader of the queue cannot tell a play end from a party completion.
        /// </summary>
        public override void vfPartyPlayEnd(RP_SC_PARTY_COMPLETE rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PARTY_COMPLETE);
        }

        /// <summary>
        /// Reward notices share that RP_SC_PARTY_COMPLETE tag too, so all three callbacks look the
        /// same once queued.
        /// </summary>
        public override void vfPartyPlayReward(RP_SC_PARTY_COMPLETE rp )
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PARTY_COMPLETE);
        }

        public override void vfPartyLeave(RP_SC_PARTY_LEAVE rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_PARTY_LEAVE);
        }

        public override void vfUserPartyLeave(RP_SC_USER_PARTY_LEAVE rp)
        {
            EodNetReceveManager.Get.AddPartyRecevePacket(rp, RP_PartyEnum.RP_SC_USER_PARTY_LEAVE);
        }
    }
}
