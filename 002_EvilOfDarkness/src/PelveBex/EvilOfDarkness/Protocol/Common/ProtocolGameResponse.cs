/*
 * Base for game responses, carrying two uint notice values and a DateTime named nowTime. Each
 * derived filling constructor passes these up through Set.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Common
{
    public abstract class ProtocolGameResponse
    {
        public uint playerNotice;
        public uint playerCharacterNotice;
        public DateTime nowTime;


        public ProtocolGameResponse()
        {
        }

        public ProtocolGameResponse(uint playerNotice, uint playerCharacterNotice, DateTime nowTime)
        {
            Set(playerNotice, playerCharacterNotice, nowTime);
        }

        /// <summary>
        /// Overwrites all three fields. nowTime is stored as given, with no conversion of its Kind.
        /// </summary>
        public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime)
        {
            this.playerNotice = playerNotice;
            this.playerCharacterNotice = playerCharacterNotice;
            this.nowTime = nowTime;
        }
    }
}
