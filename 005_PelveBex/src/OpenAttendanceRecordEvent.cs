using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

/// <summary>
/// Open attendance record request; the server dispatches on this code and version.
/// </summary>
public sealed class OpenAttendanceRecordEvent : NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.OpenAttendanceRecord.Request, PelveBex.EvilOfDarkness.Protocol.Game.OpenAttendanceRecord.Response>
{
	public OpenAttendanceRecordEvent()
	{
		request = new PelveBex.EvilOfDarkness.Protocol.Game.OpenAttendanceRecord.Request();
	}
	
    public override eProtocolCode ProtocolCode
    {
        get { return eProtocolCode.OpenAttendanceRecord; }
    }

    public override short ProtocolVersion
    {
        get { return 1; }
    }  
}
