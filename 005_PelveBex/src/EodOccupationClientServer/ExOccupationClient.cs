/*
 * Every server reply that the base EodOccupationClient routes to one of these overrides is passed
 * on unchanged to the EodNetReceveManager singleton, tagged with the RP_OccupationEnum value that
 * matches its packet class. No reply is acted on here; the reading and reacting happen wherever
 * that manager's queue is consumed. The enum tag travels with the packet because the packet is
 * stored as RP_OCCUPATION_BASE, and the tag is what lets a consumer cast it back. The connect and
 * disconnect overrides are empty, so those events queue nothing.
 */
using UnityEngine;
using EodNet;
using WelraRel;




namespace EodOccupationClientServer
{
    /// <summary>
    /// <br> / </br> <br> 방장도 클리이언트 거친다.</br>
    /// </summary>
    public class ExOccupationClient : EodOccupationClient
    {
        /// <summary>
        /// Starts as an empty string rather than null; no method in this class reads or sets it.
        /// </summary>
        public string mName = string.Empty;
        /// <summary>
        /// Stays 0 until something outside this class assigns it.
        /// </summary>
        public int mKey;

        public ExOccupationClient() 
        {
        }

        /// <summary>
        /// Empty body, so a connect event adds nothing to the receive manager's queue.
        /// </summary>
        public override void vfConnect()
        {            
            
        }
        /// <summary>
        /// Empty body, so a disconnect event adds nothing to the receive manager's queue.
        /// </summary>
        public override void vfDisconnect()
        {            
            
        }

        /// <summary>
        /// Ping replies go through the same queue as game packets instead of being handled here, so
        /// the ping value and server tick reach the consumer by the same path.
        /// </summary>
        public override void vfPing(RP_SC_OCCUPATIONPING rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATIONPING);
        }
             
        /// <summary>
        /// The whole packet is queued as one item, with its linked list of server entries inside
        /// it.
        /// </summary>
        public override void vfOccupationServerList(WelraRel.RP_SC_OCCUPATION_SERVER_LIST rp)
        {
            foreach (var i in rp.mOccupationServerList)
            {               
            }

            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_SERVER_LIST);
        }

        public override void vfOccupationTeamJoin(WelraRel.RP_SC_OCCUPATION_TEAM_JOIN rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_JOIN);
        }

        /// <summary>
        /// The plain team-join reply carries only the base protocol and error code, while this one
        /// carries leader, nickname, team number and a raw user-data blob. The two get different
        /// enum tags so a consumer can tell them apart.
        /// </summary>
        public override void vfUserOccupationTeamJoin(WelraRel.RP_SC_USER_OCCUPATION_TEAM_JOIN rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_USER_OCCUPATION_TEAM_JOIN);
        }

        public override void vfOccupationTeamComplete(WelraRel.RP_SC_OCCUPATION_TEAM_COMPLETE rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_COMPLETE);
        }
                        
        public override void vfOccupationTeamLeave(WelraRel.RP_SC_OCCUPATION_TEAM_LEAVE rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_LEAVE);
        }

        public override void vfOccupationTeamBreak(WelraRel.RP_SC_OCCUPATION_TEAM_BREAK rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_BREAK);
        }

        public override void vfUserOccupationTeamLeave(WelraRel.RP_SC_USER_OCCUPATION_TEAM_LEAVE rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_USER_OCCUPATION_TEAM_LEAVE);
        }
        
        /// <summary>
        /// This variant carries only the kicked nickname; the user variant below adds the team
        /// number.
        /// </summary>
        public override void vfOccupationTeamKick(WelraRel.RP_SC_OCCUPATION_TEAM_KICK rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_KICK);
        }

        public override void vfUserOccupationTeamKick(WelraRel.RP_SC_USER_OCCUPATION_TEAM_KICK rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_USER_OCCUPATION_TEAM_KICK);
        }

        public override void vfOccupationMatchingStart(WelraRel.RP_SC_OCCUPATION_MATCHING_START rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_MATCHING_START);
        }
        /// <summary>
        /// The user variant carries team, leader, nickname and user-data bytes, while the plain
        /// matching-complete reply carries only a team number.
        /// </summary>
        public override void vfUserOccupationMatchingComplete(WelraRel.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE);
        }
        public override void vfOccupationMatchingComplete(WelraRel.RP_SC_OCCUPATION_MATCHING_COMPLETE rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_MATCHING_COMPLETE);
        }

        public override void vfOccupationReadyComplete(WelraRel.RP_SC_OCCUPATION_READY_COMPLETE rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_READY_COMPLETE);
        }
        
        public override void vfUserOccupationReadyComplete(WelraRel.RP_SC_USER_OCCUPATION_READY_COMPLETE rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_USER_OCCUPATION_READY_COMPLETE);
        }

        public override void vfOccupationStartCountdown(WelraRel.RP_SC_OCCUPATION_START_COUNTDOWN rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_START_COUNTDOWN);
        }
        
        public override void vfOccupationStart(WelraRel.RP_SC_OCCUPATION_START rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_START);
        }

        /// <summary>
        /// The packet is queued with its raw mData bytes intact, along with its nickname and
        /// mEnumValue, so any decoding of the payload is left to the consumer.
        /// </summary>
        public override void vfOccupationPlayData(WelraRel.RP_SC_OCCUPATION_PLAY_DATA rp)
        {
            string tmp = System.Text.Encoding.UTF8.GetString(rp.mData);
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_PLAY_DATA);
        }

        public override void vfUserOccupationLeave(WelraRel.RP_SC_USER_OCCUPATION_LEAVE rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_USER_OCCUPATION_LEAVE);
        }

        public override void vfOccupationPlayStart(WelraRel.RP_SC_OCCUPATION_PLAY_START rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_PLAY_START);
        }

        public override void vfOccupationTeamCreate(WelraRel.RP_SC_OCCUPATION_TEAM_CREATE rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_CREATE);
        }

        public override void vfUserOccupationState(WelraRel.RP_SC_USER_OCCUPATION_STATE rp)
        {
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_USER_OCCUPATION_STATE);
        }

        /// <summary>
        /// The packet is queued whatever value mWinTeam holds, including values other than 1 or 2.
        /// </summary>
        public override void vfOccupationPlayResult(WelraRel.RP_SC_OCCUPATION_PLAY_RESULT rp)
        {
            if (rp.mWinTeam == 1)
            {
            }
            if (rp.mWinTeam == 2)
            {
            }
            EodNetReceveManager.Get.AddOccupationRecevePacket(rp, RP_OccupationEnum.RP_SC_OCCUPATION_PLAY_RESULT);
        }
    }
}
