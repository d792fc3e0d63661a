/*
 * Pairs the request and response types from the Cheat GenerateRandomItemEquipment namespace as a
 * network event. The constructor puts an empty Request in the inherited request field, and the
 * overrides report code CheatGenerateRandomItemEquipment, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatGenerateRandomItemEquipmentEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateRandomItemEquipment.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateRandomItemEquipment.Response>
{
	public CheatGenerateRandomItemEquipmentEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.GenerateRandomItemEquipment.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatGenerateRandomItemEquipment; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
