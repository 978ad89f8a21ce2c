// Stand-in for Messenger's COM interop (Interop.Messenger): the sign-in client can't be had here.
// It keeps the logon state in memory and raises the same events a logon and a logoff raise.
using System;

namespace Messenger
{
	public enum MSTATE
	{
		MS_OFFLINE,
		MS_ONLINE
	}

	public interface IMsgrService
	{
	}

	public class MsgrServices : IMsgrService
	{
		public IMsgrService PrimaryService
		{
			get
			{
				return this;
			}
		}
	}

	public delegate void LogonResultHandler(int hr, IMsgrService pService);
	public delegate void LogoffHandler();
	public delegate void LocalStateChangeResultHandler(int hr, MSTATE mLocalState, IMsgrService pService);

	public class MsgrObjectClass
	{
		const int E_FAIL = unchecked((int) 0x80004005);

		MSTATE mState = MSTATE.MS_OFFLINE;
		string sLogonName = null;
		string sFriendlyName = null;
		MsgrServices objServices = new MsgrServices();

		public event LogonResultHandler OnLogonResult;
		public event LogoffHandler OnLogoff;
		public event LocalStateChangeResultHandler OnLocalStateChangeResult;

		public MSTATE LocalState
		{
			get
			{
				return mState;
			}
		}

		public string LocalLogonName
		{
			get
			{
				return sLogonName;
			}
		}

		public string LocalFriendlyName
		{
			get
			{
				return sFriendlyName;
			}
		}

		public MsgrServices Services
		{
			get
			{
				return objServices;
			}
		}

		public void Logon(string bstrUser, string bstrPassword, IMsgrService pService)
		{
			if(string.IsNullOrEmpty(bstrUser) || string.IsNullOrEmpty(bstrPassword))
			{
				if(OnLogonResult != null) OnLogonResult(E_FAIL, pService);
				return;
			}
			mState = MSTATE.MS_ONLINE;
			sLogonName = bstrUser;
			int nAt = bstrUser.IndexOf('@');
			sFriendlyName = nAt < 0 ? bstrUser : bstrUser.Substring(0, nAt);
			if(OnLogonResult != null) OnLogonResult(0, pService);
			if(OnLocalStateChangeResult != null) OnLocalStateChangeResult(0, mState, pService);
		}

		public void Logoff()
		{
			mState = MSTATE.MS_OFFLINE;
			sLogonName = null;
			sFriendlyName = null;
			if(OnLogoff != null) OnLogoff();
		}
	}

	public class MessengerAppClass
	{
		public void LaunchLogonUI()
		{
			// This stub only writes a line to the console, unlike Messenger, where LaunchLogonUI
			// opens its logon window.
			Console.WriteLine("Messenger's logon window opens.");
		}
	}
}
