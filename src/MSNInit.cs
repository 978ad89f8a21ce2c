/*
 * Sets up the MSN performer: the static constructor fills the type-wide name, description, icon
 * and text tables once, and Init builds events and property types and hooks handlers to msg's
 * logon, logoff and state-change events.
 */
using System.Resources;
using System.Drawing;

namespace EPMSN
{
	public partial class MSN
	{
		static MSN()
		{
			TYPENAME = "MSN";
			sDesc = "MSN Messenger";
			DefImg = (Image) new ResourceManager(typeof(FRMRES)).GetObject("picMSN.Image");
			initMethodEventNames();
			initPropertyNames();
			InitUIRes();
		}

		void Init()
		{
			initEvents();
			initPropertyTypes();
			msg.OnLogonResult += msg_OnLogonResult;
			msg.OnLogoff += msg_OnLogoff;
			msg.OnLocalStateChangeResult += msg_OnLocalStateChangeResult;
		}
	}
}
