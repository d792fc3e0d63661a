/*
 * Base for game requests, holding an authentication number and a character id. Every derived
 * filling constructor shown here forwards these through Set.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Common
{
    public abstract class ProtocolGameRequest
    {
        public ulong authenticationNumber;
        public ulong characterId;


        public ProtocolGameRequest()
        {
        }

        public ProtocolGameRequest(ulong authenticationNumber, ulong characterId)
        {
            Set(authenticationNumber, characterId);
        }

        /// <summary>
        /// Overwrites both ids, so a reused request carries only the last pair.
        /// </summary>
        public void Set(ulong authenticationNumber, ulong characterId)
        {
            this.authenticationNumber = authenticationNumber;
            this.characterId = characterId;
        }
    }
}
