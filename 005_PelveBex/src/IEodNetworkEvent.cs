/*
 * Requires Reset and Transfer methods plus a read-only protocol code and a short version.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public interface IEodNetworkEvent
{
    void Reset();

    void Transfer();

    eProtocolCode ProtocolCode { get; }
    short ProtocolVersion { get; }
}
