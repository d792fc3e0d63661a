/*
 * Pairs the request and response types from the Cheat SetupEnhanceItemEquipment namespace as a
 * network event. The constructor puts an empty Request in the inherited request field, and the
 * overrides report code CheatSetupEnhanceItemEquipment, version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public sealed class CheatSetupEnhanceItemEquipmentEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Cheat.SetupEnhanceItemEquipment.Request, PelveBex.EvilOfDarkness.Protocol.Cheat.SetupEnhanceItemEquipment.Response>
{
	public CheatSetupEnhanceItemEquipmentEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Cheat.SetupEnhanceItemEquipment.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.CheatSetupEnhanceItemEquipment; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
