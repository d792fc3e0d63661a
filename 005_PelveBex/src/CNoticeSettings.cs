/*
 * Notification preferences. Every boolean toggle starts true, while partyInviteOnOffState is a
 * separate integer state that starts at 0 rather than a flag.
 */
using UnityEngine;


public class CNoticeSettings
{
	public bool broadcastNotice 		= true;
	public bool notification 			= true;
	public bool nightNotice				= true;
	public bool eventNotice				= true;
	public bool admissionNotice			= true;
	public bool freegachaNotice			= true;
	public bool partyInvite				= true;
	public bool rankingUserNotice 		= true;
	public int  partyInviteOnOffState	= 0;

}
