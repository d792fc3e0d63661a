/*
 * Base for requests that carry a ulong authentication number, set through the constructor or later
 * through Set.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Common
{
    public abstract class ProtocolAuthRequest
    {
        public ulong authenticationNumber;
        public ProtocolAuthRequest() { }
        public ProtocolAuthRequest(ulong authenticationNumber)
        {
            Set(authenticationNumber);
        }
        public void Set(ulong authenticationNumber)
        {
            this.authenticationNumber = authenticationNumber;
        }
    }
}
