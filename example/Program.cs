/*
 * Acts as the host for an MSN performer from the console. It sets run mode and a load-event
 * handler that prints each action ID. It then prints the performer's type, icon size, distribution
 * files, methods, events and properties. Actions are built through Action and passed to DO: action
 * 1 is bound to event 100 and action 2 to event 101, then the code logs on with the first two
 * arguments, opens the logon window, renames the instance to the third argument, round-trips the
 * performer through BinaryFormatter, logs off and closes. It needs three command-line arguments.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using EPControl;
using EPMSN;

namespace Example
{
	/// <summary>
	/// Plays the host's part: loads an MSN performer, shows what its designer would show and runs its
	/// methods as actions.
	/// </summary>
	class Program
	{
		// Method IDs, in the order of the performer's method table
		const int IDM_SetProp = 0;
		const int IDM_AssignActs = 1;
		const int IDM_LogOn = 2;
		const int IDM_LogOff = 3;
		const int IDM_ShowLogon = 4;

		static void Main(string[] args)
		{
			string sName = args[0], sPassword = args[1], sNewName = args[2];
			clsAppGlobals.RunMode = true;
			// The performer asks this handler for a task when actions are assigned, so it must be
			// set before the AssignActions calls below; the tests show that nothing is assigned
			// while it is null.
			clsAppGlobals.OnLoadEventHandler = (bIsAction, nActionID) => 
				new clsTask(() => Console.WriteLine("Action " + nActionID + " ran."));

			MSN objMSN = new MSN();
			Console.WriteLine("Type: " + objMSN.StaticTypeName + " - " + objMSN.StaticDescription 
				+ " (" + objMSN.StaticCategory + ")");
			Console.WriteLine("Icon: " + objMSN.ImageIcon.Width + "x" + objMSN.ImageIcon.Height);
			Console.WriteLine("Distribution files: " + objMSN.DistributionFiles());

			Console.WriteLine(objMSN.getMethodCount() + " methods:");
			for(int i=0; i<objMSN.getMethodCount(); ++i)
			{
				clsMethod objMethod = objMSN.getMethod(i);
				Console.WriteLine("  " + objMethod.MethodName + ": " + objMethod.MethodDesc);
			}
			Console.WriteLine(objMSN.getEventCount() + " events:");
			for(int i=0; i<objMSN.getEventCount(); ++i)
			{
				// Event IDs start at 100, so loop index i maps to ID 100+i: 100 is LogOn and 101
				// is LogOff.
				Console.WriteLine("  " + objMSN.getEventNameByID(100+i) + ": " + objMSN.getEventDescByID(100+i));
			}
			Console.WriteLine(objMSN.Count + " properties:");
			for(int i=0; i<objMSN.Count; ++i)
			{
				Console.WriteLine("  " + objMSN.GetPropertyName(i) + ": " + objMSN.GetPropertyDesc(i) 
					+ " = '" + objMSN.getProperty(i, null) + "'");
			}

			clsEventID evLogOn = new clsEventID();
			evLogOn.EventID = 100;
			clsPerformerActions objActs = new clsPerformerActions();
			objActs.ActionID = 1;
			// Binds action 1 to the LogOn event, so a later logon prints "Action 1 ran.".
			objMSN.DO(Action(IDM_AssignActs, evLogOn, objActs), null, null);
			clsEventID evLogOff = new clsEventID();
			evLogOff.EventID = 101;
			objActs = new clsPerformerActions();
			objActs.ActionID = 2;
			objMSN.DO(Action(IDM_AssignActs, evLogOff, objActs), null, null);

			Console.WriteLine("LogOn:");
			// With a non-empty name and password the logon succeeds, and the line prints twice:
			// the tests show LogOn is raised once by the logon result and once by the change to
			// online.
			objMSN.DO(Action(IDM_LogOn, sName, sPassword), null, null);
			Console.WriteLine("LogonName: '" + objMSN.getProperty(1, null) + "', FriendlyName: '" 
				+ objMSN.getProperty(2, null) + "'");
			objMSN.DO(Action(IDM_ShowLogon), null, null);

			clsPerformerProp objProp = new clsPerformerProp();
			objProp.PropertyID = 0;
			clsAction objSet = Action(IDM_SetProp, null, sNewName);
			// Slot 0 must name the property to set (0, the instance name), and slot 1 carries the
			// new value; Action wraps every value in a plain clsProperty, so slot 0 is overwritten
			// here with the clsPropPerformerProp.
			objSet.methodParams[0] = new clsPropPerformerProp(objProp);
			objMSN.DO(objSet, null, null);

			BinaryFormatter objFormatter = new BinaryFormatter();
			MemoryStream objStream = new MemoryStream();
			objFormatter.Serialize(objStream, objMSN);
			objStream.Position = 0;
			// The copy is expected to carry the name set just above.
			MSN objCopy = (MSN) objFormatter.Deserialize(objStream);
			Console.WriteLine("Copy loaded back: Name '" + objCopy.InstanceName + "'");

			Console.WriteLine("LogOff:");
			// Logging off raises event 101, so "Action 2 ran." prints, and property 1 then reads
			// back as empty.
			objMSN.DO(Action(IDM_LogOff), null, null);
			Console.WriteLine("LogonName: '" + objMSN.getProperty(1, null) + "'");
			objMSN.OnClosing();
		}

		/// <summary>
		/// An action of the method, with the values the designer would have stored for its parameters
		/// </summary>
		static clsAction Action(int nMethodID, params object[] values)
		{
			// Each value becomes a single-valued clsProperty in argument order, so methodParams[i]
			// is parameter i of the method; values that already are clsProperty are wrapped again.
			clsAction objAct = new clsAction();
			objAct.nMethodID = nMethodID;
			objAct.methodParams = new clsProperty[values.Length];
			for(int i=0; i<values.Length; ++i)
			{
				objAct.methodParams[i] = new clsProperty(false, values[i]);
			}
			return objAct;
		}
	}
}
