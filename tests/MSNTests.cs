/*
 * xUnit tests that drive an MSN performer through its public members and DO actions, with sign-in
 * handled by the Messenger stub. The constructor gives each test a fresh MSN in design mode and a
 * load-event handler that records every action run into ActionsRun. The helpers build actions,
 * assign actions to events, log on, read the logon name and capture console output. RunMode and
 * OnLoadEventHandler are static and rewritten by every test, which is why parallel test runs are
 * turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using EPControl;
using EPMSN;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EPMSN.Tests
{
	public class MSNTests
	{
		/// <summary>
		/// These match the order of the performer's method table and its two event IDs, 100 and
		/// 101.
		/// </summary>
		const int IDM_SetProp = 0;
		const int IDM_AssignActs = 1;
		const int IDM_LogOn = 2;
		const int IDM_LogOff = 3;
		const int IDM_ShowLogon = 4;
		const int IDE_LogOn = 100;
		const int IDE_LogOff = 101;

		/// <summary>
		/// xUnit builds a new class instance for each test, so ActionsRun and objMSN start empty
		/// and fresh.
		/// </summary>
		List<int> ActionsRun = new List<int>();
		MSN objMSN;

		public MSNTests()
		{
			// Reset here because ChangedFollowsSetPropertyOnlyAtDesignTime sets RunMode to true,
			// and the static value would otherwise carry into the next test.
			clsAppGlobals.RunMode = false;
			// Records actions as positive IDs and tasks as negative ones: an assignment with
			// ActionID 9 and bIsTask true is recorded as -9, so the performer passes bIsAction as
			// the opposite of bIsTask.
			clsAppGlobals.OnLoadEventHandler = (bIsAction, nActionID) => 
				new clsTask(() => ActionsRun.Add(bIsAction ? nActionID : -nActionID));
			objMSN = new MSN();
		}

		static clsAction Action(int nMethodID, params object[] values)
		{
			clsAction objAct = new clsAction();
			objAct.nMethodID = nMethodID;
			objAct.methodParams = new clsProperty[values.Length];
			for(int i=0; i<values.Length; ++i)
			{
				// A value that already is a clsProperty goes in as it is, so a test can pass the
				// clsPropPerformerProp target straight into slot 0; any other value is wrapped as
				// single-valued.
				objAct.methodParams[i] = values[i] as clsProperty ?? new clsProperty(false, values[i]);
			}
			return objAct;
		}

		void Assign(int nEventID, int nActionID)
		{
			clsEventID evID = new clsEventID();
			evID.EventID = nEventID;
			clsPerformerActions objActs = new clsPerformerActions();
			objActs.ActionID = nActionID;
			objMSN.DO(Action(IDM_AssignActs, evID, objActs), null, null);
		}

		void LogOn(string sName, string sPassword)
		{
			objMSN.DO(Action(IDM_LogOn, sName, sPassword), null, null);
		}

		string LogonName
		{
			get
			{
				return (string) objMSN.getProperty(1, null);
			}
		}

		static string Text(IUIText objBlock, int index)
		{
			// The cast is needed because the stub's reader takes a clsUIMessages while GetUITexts
			// hands back IUIText.
			return clsAppGlobals.objUIText.GetText((clsUIMessages) objBlock, (UInt16) index);
		}

		/// <summary>
		/// The writer is swapped in through setWriter and restored in finally, so a run that throws
		/// cannot leave Console redirected for later tests; objOld is read by the caller before the
		/// swap.
		/// </summary>
		static string Capture(TextWriter objOld, Action<TextWriter> setWriter, Action run)
		{
			StringWriter objWriter = new StringWriter();
			setWriter(objWriter);
			try
			{
				run();
			}
			finally
			{
				setWriter(objOld);
			}
			return objWriter.ToString();
		}

		[Fact]
		public void DescribesItselfToTheDesigner()
		{
			Assert.Equal("MSN", objMSN.StaticTypeName);
			Assert.Equal("MSN Messenger", objMSN.StaticDescription);
			Assert.Equal("Performers", objMSN.StaticCategory);
			// 17 by 20 is the size of the picMSN.Image resource that the static constructor loads.
			Assert.Equal(17, objMSN.ImageIcon.Width);
			Assert.Equal(20, objMSN.ImageIcon.Height);
			Assert.Equal("Interop.Messenger.dll,stdole.dll", objMSN.DistributionFiles());
			IUIText[] objTexts = objMSN.GetUITexts();
			// The first entry of each of the seven UI text blocks, in order; block 6 holds the
			// method descriptions checked in OffersItsMethods.
			string[] sFirst = { "MSN", "Name", "The name", "LogOn", "Occurs when the user logs on.", 
								  "Set property", "Change the property of this object" };
			Assert.Equal(sFirst.Length, objTexts.Length);
			for(int i=0; i<sFirst.Length; ++i)
			{
				Assert.Equal(sFirst[i], Text(objTexts[i], 0));
			}
		}

		[Fact]
		public void OffersItsMethods()
		{
			string[] sNames = { "Set property", "AssignActions", "LogOn", "LogOff", "LaunchLogonUI" };
			Assert.Equal(sNames.Length, objMSN.getMethodCount());
			for(int i=0; i<sNames.Length; ++i)
			{
				clsMethod objMethod = objMSN.getMethod(i);
				Assert.Equal(sNames[i], objMethod.MethodName);
				// The description of method i is entry i of text block 6.
				Assert.Equal(Text(objMSN.GetUITexts()[6], i), objMethod.MethodDesc);
				Assert.Same(objMSN, objMethod.owner);
			}
			Assert.Equal("Log on to the Messenger.", objMSN.getMethod(IDM_LogOn).MethodDesc);
			// An index just past the table gives null rather than throwing.
			Assert.Null(objMSN.getMethod(sNames.Length));
		}

		[Fact]
		public void OffersItsEvents()
		{
			Assert.Equal(2, objMSN.getEventCount());
			Assert.Same(objMSN.getEventByIndex(0), objMSN.getEventByID(IDE_LogOn));
			Assert.Same(objMSN.getEventByIndex(1), objMSN.getEventByID(IDE_LogOff));
			Assert.NotSame(objMSN.getEventByIndex(0), objMSN.getEventByIndex(1));
			Assert.Equal("LogOff", objMSN.getEventNameByID(IDE_LogOff));
			Assert.Equal("Occurs when the user logs off.", objMSN.getEventDescByID(IDE_LogOff));
			// An unknown event ID gives a null event and empty name and description rather than an
			// exception.
			Assert.Null(objMSN.getEventByID(IDE_LogOff+1));
			Assert.Equal("", objMSN.getEventNameByID(IDE_LogOff+1));
			Assert.Equal("", objMSN.getEventDescByID(IDE_LogOff+1));
		}

		[Fact]
		public void OffersItsProperties()
		{
			Assert.Equal(3, objMSN.Count);
			Assert.Equal("FriendlyName", objMSN.GetPropertyName(2));
			Assert.Equal("Log on name.", objMSN.GetPropertyDesc(1));
			objMSN.setProperty(0, null, "page1");
			Assert.Equal("page1", objMSN.getProperty(0, null));
			Assert.Equal("page1", objMSN.InstanceName);
			LogOn("bob@example.com", "pw");
			Assert.Equal("bob@example.com", LogonName);
			Assert.Equal("bob", objMSN.getProperty(2, null));
			objMSN.DO(Action(IDM_LogOff), null, null);
			// The stub sets the logon name to null on logoff, yet the property reads "", so the
			// performer turns a missing name into an empty string.
			Assert.Equal("", LogonName);
			Assert.Equal("", objMSN.getProperty(2, null));
		}

		[Fact]
		public void LogOnLogsOnAndRaisesLogOn()
		{
			Assign(IDE_LogOn, 7);
			LogOn("bob@example.com", "pw");
			Assert.Equal("bob@example.com", LogonName);
			// LogOn is raised both by the logon result and by the change to online.
			Assert.Equal(new[] { 7, 7 }, ActionsRun);
		}

		[Fact]
		public void LogOffLogsOffAndRaisesLogOff()
		{
			Assign(IDE_LogOff, 8);
			LogOn("bob@example.com", "pw");
			// Only LogOff has an action, so the logon runs nothing.
			Assert.Empty(ActionsRun);
			objMSN.DO(Action(IDM_LogOff), null, null);
			Assert.Equal("", LogonName);
			Assert.Equal(new[] { 8 }, ActionsRun);
		}

		[Fact]
		public void LaunchLogonUIOpensMessengersLogonWindow()
		{
			string sOut = Capture(Console.Out, Console.SetOut, () => objMSN.DO(Action(IDM_ShowLogon), null, null));
			Assert.Contains("logon window", sOut);
		}

		[Fact]
		public void SetPropertySetsNameFromTheActionsParameters()
		{
			clsPerformerProp objProp = new clsPerformerProp();
			objProp.PropertyID = 0;
			// Slot 0 names the target, property 0, and slot 1 holds the new value.
			objMSN.DO(Action(IDM_SetProp, new clsPropPerformerProp(objProp), "page2"), null, null);
			Assert.Equal("page2", objMSN.InstanceName);
		}

		[Fact]
		public void AssignActionsSetsTheLoadedTaskOnTheEvent()
		{
			clsEventID evID = new clsEventID();
			evID.EventID = IDE_LogOff;
			clsPerformerActions objActs = new clsPerformerActions();
			objActs.ActionID = 9;
			objActs.bIsTask = true;
			objMSN.DO(Action(IDM_AssignActs, evID, objActs), null, null);
			// Index 0 is LogOn, which has no task, so firing it records nothing.
			objMSN.getEventByIndex(0).getBaseEvent().epHandler(null, null);
			Assert.Empty(ActionsRun);
			objMSN.getEventByIndex(1).getBaseEvent().epHandler(null, null);
			Assert.Equal(new[] { -9 }, ActionsRun);
		}

		[Fact]
		public void SaveAndLoadKeepNameAndID()
		{
			objMSN.InstanceName = "page3";
			objMSN.ID = 42;
			BinaryFormatter objFormatter = new BinaryFormatter();
			MemoryStream objStream = new MemoryStream();
			objFormatter.Serialize(objStream, objMSN);
			objStream.Position = 0;
			// The name and the ID survive the round trip: the serializer saves the ID and every
			// property, and reads them back.
			MSN objCopy = (MSN) objFormatter.Deserialize(objStream);
			Assert.Equal("page3", objCopy.InstanceName);
			Assert.Equal(42, objCopy.ID);
		}

		[Fact]
		public void OnClosingLogsOffAndStopsLaterLogOns()
		{
			Assign(IDE_LogOff, 8);
			LogOn("bob@example.com", "pw");
			// Closing logs off, which raises LogOff and runs action 8.
			objMSN.OnClosing();
			Assert.Equal(new[] { 8 }, ActionsRun);
			// After closing, a logon reports an error to Console.Error and leaves the logon name
			// empty.
			string sErr = Capture(Console.Error, Console.SetError, () => LogOn("bob@example.com", "pw"));
			Assert.NotEqual("", sErr);
			Assert.Equal("", LogonName);
		}

		[Fact]
		public void LogOnAndLogOffRunOnlyWhenTheStateAllows()
		{
			Assign(IDE_LogOn, 7);
			Assign(IDE_LogOff, 8);
			// The stub fails an empty password with E_FAIL, so no LogOn action runs and no name is
			// set.
			LogOn("bob@example.com", "");
			Assert.Empty(ActionsRun);
			Assert.Equal("", LogonName);
			// Logging off while offline runs no LogOff action.
			objMSN.DO(Action(IDM_LogOff), null, null);
			Assert.Empty(ActionsRun);
			LogOn("bob@example.com", "pw");
			ActionsRun.Clear();
			// A second logon while online changes nothing: no actions run and the first name
			// stays.
			LogOn("eve@example.com", "pw");
			Assert.Empty(ActionsRun);
			Assert.Equal("bob@example.com", LogonName);
		}

		[Fact]
		public void AssignActionsAssignsNothingWithoutEventOrLoadHandler()
		{
			string sErr = Capture(Console.Error, Console.SetError, () => 
			{
				// 102 is no event of the performer, so nothing is assigned and nothing is written
				// to Console.Error.
				Assign(IDE_LogOff+1, 7);
				// With no load handler, even a known event gets no task; the constructor sets the
				// handler again for the next test.
				clsAppGlobals.OnLoadEventHandler = null;
				Assign(IDE_LogOn, 8);
			});
			Assert.Equal("", sErr);
			LogOn("bob@example.com", "pw");
			objMSN.DO(Action(IDM_LogOff), null, null);
			Assert.Empty(ActionsRun);
		}

		[Fact]
		public void ChangedFollowsSetPropertyOnlyAtDesignTime()
		{
			Assert.False(objMSN.Changed);
			objMSN.setProperty(0, null, "page1");
			Assert.True(objMSN.Changed);
			objMSN.Changed = false;
			clsAppGlobals.RunMode = true;
			// At run time setProperty still sets the value but leaves Changed false.
			objMSN.setProperty(0, null, "page2");
			Assert.False(objMSN.Changed);
		}

		[Fact]
		public void EventIDtoIndexMapsOnlyTheTwoEvents()
		{
			Assert.Equal(0, MSN.EventIDtoIndex(IDE_LogOn));
			Assert.Equal(1, MSN.EventIDtoIndex(IDE_LogOff));
			Assert.Equal(-1, MSN.EventIDtoIndex(IDE_LogOff+1));
			// IDs below 100 are only known to give a negative result, not necessarily -1.
			Assert.True(MSN.EventIDtoIndex(IDE_LogOn-1) < 0);
		}
	}
}
