/*
 * Wraps a Messenger COM client as a designer performer with five methods, two events (LogOn,
 * LogOff) and three properties. Their names and descriptions sit in static tables, and InitUIRes
 * turns them into localizable UI text. The static init routines must fill those tables before
 * InitUIRes runs. At run time, DO picks an action by its method ID and logs on, logs off, shows
 * the logon UI, sets a property or binds actions to an event. LogonName and FriendlyName are read
 * live from the Messenger object through the indexer, and the msg_ handlers fire eLogOn and
 * eLogOff.
 */
using System;
using System.Resources;
using Messenger;
using EPControl;
using System.Drawing;
using System.Windows.Forms;

namespace EPMSN
{
	[Serializable]
	public partial class MSN : IPerformer, Iepid, IProperties, System.Runtime.Serialization.ISerializable, IUIResource
	{
		/// <summary>
		/// Lists, comma-separated, the assembly files that must ship with this performer.
		/// </summary>
		public string DistributionFiles() 
		{
			return "Interop.Messenger.dll,stdole.dll";
		}
		#region Constants
		// version 
		const short VERSION = 2; // modifiable

		// Method ID
		const int IDE_LogOn = 100;
		/// <summary>
		/// IDE_LogOn is 100, so IDE_LogOff is 101; EventIDtoIndex subtracts IDE_LogOn to turn these
		/// into array slots 0 and 1.
		/// </summary>
		const int IDE_LogOff = IDE_LogOn+1;
		/// <summary>
		/// Method IDs run SetProp 0, AssignActs 1, LogOn 2, LogOff 3, ShowLogon 4. They double as
		/// indexes into objMethods and the method UI tables.
		/// </summary>
		const int IDM_SetProp = 0;

		const int IDM_AssignActs = IDM_SetProp+1;
		const int IDM_LogOn = IDM_AssignActs+1;
		const int IDM_LogOff = IDM_LogOn+1;
		const int IDM_ShowLogon = IDM_LogOff+1;
		/// <summary>
		/// MethodCount comes out as 5, so a new method ID must be chained in before it.
		/// </summary>
		const int MethodCount = IDM_ShowLogon+1; // maybe modified

		// property identifier
		const short ID_Name = 0;
		/// <summary>
		/// Property IDs index propDescs, PROPNames and PROPDescs.
		/// </summary>
		const short ID_LogonName = 1;
		const short ID_FriendlyName = 2;
		/// <summary>
		/// ID_FriendlyName is 2, so PropertyCount is 3; a new property needs a new ID here plus
		/// entries in initPropertyNames and initPropertyTypes.
		/// </summary>
		const short PropertyCount = ID_FriendlyName+1; // modifiable

		// UI ResourceID
		const UInt16 CatID = 75;


		/// <summary>
		/// These serve as the defaults when InitUIRes builds the UI tables. The StaticTypeName and
		/// StaticDescription setters write them, so a new value only reaches the tables if it is
		/// set before InitUIRes runs.
		/// </summary>
		static string TYPENAME;
		static string sDesc;
		/// <summary>
		/// Icon returned by ImageIcon when an instance has no image of its own.
		/// </summary>
		static Image DefImg;
		#endregion
		#region Static Event Infos
		/// <summary>
		/// Sizes the event name, description and EPevents arrays; EventIDtoIndex rejects any slot
		/// at or above it.
		/// </summary>
		static short eventCount = 2; // modifiable
		static string[] EventNames = new string[eventCount];
		static string[] EventDescs = new string[eventCount];
		#endregion
		#region Static Method Inof
		/// <summary>
		/// Shared by all instances; getMethod points an entry's owner at the calling instance each
		/// time it hands the entry out.
		/// </summary>
		static clsMethod[] objMethods = new clsMethod[MethodCount];
		#endregion
		#region Static Properties Infos
		static string[] PROPNames = new string[PropertyCount];
		static string[] PROPDescs = new string[PropertyCount];
		#endregion

		#region UI resource

		/// <summary>
		/// These are the seven localizable tables filled by InitUIRes and returned by GetUITexts.
		/// The name and description getters read from them, not from the raw static arrays.
		/// </summary>
		static clsUIMessages objUIType;
		static clsUIMessages objUIProperty;
		static clsUIMessages objUIPropertyDesc;
		static clsUIMessages objUIEvent;
		static clsUIMessages objUIEventDesc;
		static clsUIMessages objUIMethod;
		static clsUIMessages objUIMethodDesc;

		#endregion
		#region Variables
		/// <summary>
		/// LogOn, LogOff and the LogonName and FriendlyName reads all go through this client;
		/// OnClosing sets it to null.
		/// </summary>
		private Messenger.MsgrObjectClass msg = new MsgrObjectClass();

		/// <summary>
		/// Used only to open the Messenger logon window.
		/// </summary>
		private Messenger.MessengerAppClass app = new MessengerAppClass();
		
		int nParentID = 0; // [Serializable]
		Image instImg = null; // [Serializable]

		int nID = 0; // [Serializable]

		/// <summary>
		/// After initEvents this holds eLogOn at slot 0 and eLogOff at slot 1; SetEventObject can
		/// replace either slot.
		/// </summary>
		IEvent[] EPevents = new IEvent[eventCount]; // [Serializable]


		clsEPEvent eLogOn = new clsEPEvent(IDE_LogOn); // [Serializable]
		clsEPEvent eLogOff = new clsEPEvent(IDE_LogOff); // [Serializable]

		IEPUIDesigner grpOwner = null;
		/// <summary>
		/// Dirty flag behind Changed; it is only written outside run mode.
		/// </summary>
		bool bDirty = false;
		/// <summary>
		/// Per-instance descriptors indexed by property ID; initPropertyTypes creates all three.
		/// </summary>
		clsPropertyDesc[] propDescs = new clsPropertyDesc[PropertyCount]; // [Serializable]
		#endregion
		#region Constructors
		public MSN() : base()
		{
			Init();
		}
		#endregion
		#region manage static informations
		/// <summary>
		/// Fills the static event and method tables. It must run before InitUIRes, which copies
		/// these names and descriptions into the UI tables.
		/// </summary>
		static void  initMethodEventNames()
		{
			// Event names
			EventNames[0] = "LogOn";
			EventDescs[0] = "Occurs when the user logs on.";
			EventNames[1] = "LogOff";
			EventDescs[1] = "Occurs when the user logs off.";

			// method name, description and parameters
			objMethods[IDM_SetProp] = new clsMethodSetProp("Set property", 
						"Change the property of this object",IDM_SetProp, 2);
			// SetProp takes two parameters: which performer property to change, and the new value.
			objMethods[IDM_SetProp].setParamDesc(0, "Property", "The property to change");
			clsPropPerformerPropDesc pdesc = new clsPropPerformerPropDesc();
			// The property picker is limited to this object's own properties and is not editable
			// in place.
			pdesc.bRestrictToOwner = true;
			pdesc.nAttributes = (int)PROPERTY_ATTIBUTE.PROPATTR_PERFPROP;
			pdesc.bAllowInPlaceEdit = false;

			objMethods[IDM_SetProp].setParameterType(0, pdesc);
			
			objMethods[IDM_SetProp].setParamDesc(1, "Value", "The value to set the property to");
			objMethods[IDM_SetProp].setParameterType(1, new clsPropertyDesc());

			objMethods[IDM_AssignActs] = new clsMethod("AssignActions", "Assign actions to an event.", 
								IDM_AssignActs, 2);
			objMethods[IDM_AssignActs].setParamDesc(0, "Event", "The event to assign the actions to.");
			// The event parameter's descriptor starts with event ID IDE_LogOff, owned by control 0
			// on page 0, and marks the event as not writable.
			clsEventID evid = new clsEventID();
			clsPerformer objOwner = new clsPerformer();
			objOwner.ControlID = 0;
			objOwner.PageID = 0;
			evid.EventID = IDE_LogOff;
			evid.EventOwner = objOwner;
			clsPropEventDesc peDesc = new clsPropEventDesc(0, false, evid);
			peDesc.bWritableEvent = false;
			objMethods[IDM_AssignActs].setParameterType(0, peDesc);
			objMethods[IDM_AssignActs].setParamDesc(1, "Actions", 
					"The action(s) to be assigned to the event.");
			objMethods[IDM_AssignActs].setParameterType(1, new clsPropActionsDesc(1, false));

			objMethods[IDM_LogOn] = new clsMethod("LogOn", "Log on to the Messenger.", 
				IDM_LogOn, 2);
			objMethods[IDM_LogOn].setParamDesc(0, "LogOnName", 
				"The account name for logging on to the Messenger.");
			// LogOn takes two plain descriptors, both defaulting to an empty string.
			objMethods[IDM_LogOn].setParameterType(0, new clsPropertyDesc(0, false, ""));
			objMethods[IDM_LogOn].setParamDesc(1, "Password", 
				"The password for logging on to the Messenger.");
			objMethods[IDM_LogOn].setParameterType(1, new clsPropertyDesc(1, false, ""));

			// LogOff and LaunchLogonUI take no parameters.
			objMethods[IDM_LogOff] = new clsMethod("LogOff", "Log off from the Mesenger.", 
				IDM_LogOff, 0);

			objMethods[IDM_ShowLogon] = new clsMethod("LaunchLogonUI", 
				"Show log on UI.", IDM_ShowLogon, 0);
		}

		/// <summary>
		/// Subtracts IDE_LogOn from the event ID: 100 gives 0, 101 gives 1, and 102 gives 2, which
		/// is not below eventCount, so -1. IDs below 100 come out negative, which is why each
		/// caller also checks index &gt;= 0.
		/// </summary>
		public static int EventIDtoIndex(int ID) 
		{
			int nIndex = ID - IDE_LogOn;
		
			if (nIndex >= eventCount) 
			{ // index out of bounds
				nIndex = -1;
			}
			return nIndex;
		}

		#endregion
		#region Start member varaibles

		void initEvents() 
		{
			// Slot order must match EventNames and EventIDtoIndex: LogOn at 0, LogOff at 1.
			EPevents[0] = eLogOn;
			EPevents[1] = eLogOff;
		}

		public void  SetEventObject(int index, IEvent ev) 
		{
			EPevents[index] = ev;
		}
		#endregion
		#region IEPControl members
		public short Version
		{
			get
			{
				return VERSION;
			}
		}

		public int ParentID
		{
			get
			{
				return nParentID;
			}
			set
			{
				nParentID = value;
			}
		}

		/// <summary>
		/// Called when language has changed.
		/// </summary>
		public void OnLanguageChange() 
		{
			
		}

		public void setDefault() 
		{
			propDescs[ID_Name].objProperty.setProperty(InstanceName);
		}

		/// <summary>
		/// This method is called when Form is loaded
		/// </summary>
		public void OnDeserialize()
		{
			try 
			{
				bool b = false;
				// Starts at 1, so the Name property is skipped. Each call marks the object changed
				// outside run mode, and any exception is swallowed so loading carries on.
				for(int i=1; i<PropertyCount;++i) 
				{
					OnPropertyChange(i, null, ref b);
				}
			}
			catch 
			{}
		}

		public void setRunData(string dataName, object data) 
		{
		}

		public object getRunData(string dataName) 
		{
			return null;
		}
		public void OnModeChange(bool bRun) 
		{
		}

		/// <summary>
		/// This method should be called at closing designtime.
		/// </summary>
		public void OnClosing() 
		{
			if (msg != null) 
			{
				// Logs off only if still signed in, then drops the client reference.
				if(msg.LocalState != MSTATE.MS_OFFLINE) msg.Logoff();
				msg = null;
			}
		}

		public void OnRebindData() 
		{
		}

		#endregion
		#region IPerformer member
		public IEPUIDesigner GroupOwner
		{
			get
			{
				return grpOwner;
			}
			set
			{
				grpOwner = value;
			}
		}

		public int getMethodCount() 
		{
			return MethodCount;
		}

		public clsMethod getMethod(int index)
		{
			// For a valid index, binds the shared method and each of its parameter types to this
			// instance. It then swaps in the localized name and description stored under the same
			// index; an out-of-range index gives null.
			if(index >= 0 && index < MethodCount) 
			{
				objMethods[index].owner = this;
				for(int i=0; i<objMethods[index].ParamCount; ++i)
				{
					objMethods[index].getParameterType(i).SetOwner(this);
				}

				objMethods[index].SetDescription(
					clsAppGlobals.objUIText.GetText(objUIMethod, (UInt16)index), 
					clsAppGlobals.objUIText.GetText(objUIMethodDesc, (UInt16)index));

				return objMethods[index];
			}
			else
				return null;
		}

		public DialogResult SetActionParameters(clsMethod Method, clsAction objAct) 
		{
			return DialogResult.Retry;
		}

		public void OnSetMethodParameter(clsMethod Method) 
		{
		}

		/// <summary>
		/// executes the operation, which is defind by parameter objAction.objAction
		/// has been set by the mentod setActionParameters 
		/// as an parameter of an action (clsAction)
		/// The parameter can be queried by objAction
		/// </summary>
		/// <param name="objAction">
		/// Pass null if called from code (NOT a task) 
		/// </param>
		public void DO(clsAction objAction, System.Object sender, EPSTDEventArgs e)
		{
			// Any exception from a case is reported through clsAppGlobals.NotifyException and does
			// not reach the caller.
			try
			{
				switch(objAction.nMethodID)
				{
					case IDM_SetProp:
					{
						// Both casts must succeed. Parameter 0's value names the target property
						// ID and key, and the value parameter is read for that key and passed to
						// setProperty.
						clsPropPerformerProp objProp = objAction.methodParams[0] as clsPropPerformerProp;
						clsPerformerProp objPerfProp = objAction.methodParams[0].getValue() as clsPerformerProp;
						if(objPerfProp != null && objProp != null) 
						{
							setProperty(objPerfProp.PropertyID, 
								objPerfProp.AdditionalID,
								objAction.methodParams[1].getCoreValue((object)objPerfProp.AdditionalID));
						}
						break;
					}
					case IDM_AssignActs:
					{
						clsEventID evID = objAction.methodParams[0].getCoreValue() as clsEventID;
						if(evID != null) 
						{
							clsPerformerActions objActs = 
								objAction.methodParams[1].getCoreValue() as clsPerformerActions;
							if(objActs != null)
							{
								// Finds this object's event by the chosen ID and gives it the task
								// built by the global load handler, passing the negation of
								// bIsTask. Nothing happens if the event ID, the actions, the event
								// or the handler is missing.
								IEvent Ev = getEventByID((int) evID.EventID);
								if(Ev != null && clsAppGlobals.OnLoadEventHandler!=null)
								{
									Ev.getBaseEvent().setTask(clsAppGlobals.OnLoadEventHandler(!objActs.bIsTask, (int) objActs.ActionID));
								}
							}
						}
						break;
					}
					case IDM_LogOn:
					{
						// Logs on only while offline, using the client's primary service; both
						// parameters are converted to strings through clsProperty.ToString.
						if(msg.LocalState == MSTATE.MS_OFFLINE) 
						{
							string Name = clsProperty.ToString(objAction.methodParams[0].getCoreValue());
							string Pwd  = clsProperty.ToString(objAction.methodParams[1].getCoreValue());
							msg.Logon(Name, Pwd, msg.Services.PrimaryService);
						}
						break;
					}
					case IDM_LogOff:
					{
						// Skipped when already offline.
						if(msg.LocalState != MSTATE.MS_OFFLINE) msg.Logoff();
						break;
					}
					case IDM_ShowLogon:
					{
						app.LaunchLogonUI();
						break;
					}
				}
			}
			catch(Exception objE)
			{
				clsAppGlobals.NotifyException(this, objE);
			}
		}

		public int getEventCount() 
		{
			return eventCount;
		}

		public IEvent getEventByIndex(int Index)
		{
			if(Index >= 0 && Index < EPevents.Length) 
			{
				return EPevents[Index];
			}
			else
				return null;
		}

		public IEvent getEventByID(int eventID)
		{
			// For example, 101 maps to slot 1 and returns eLogOff, while 99 maps to -1 and returns
			// null.
			int index = EventIDtoIndex(eventID);
			if(index >= 0 && index < EPevents.Length) 
			{
				return EPevents[index];
			}
			else
				return null;
		}

		public string getEventNameByID(int eventID) 
		{
			int index = EventIDtoIndex(eventID);
			if(index >= 0 && index < EventNames.Length) 
			{
				// The text comes from the localized table objUIEvent; EventNames is used only for
				// the length check.
				return clsAppGlobals.objUIText.GetText(objUIEvent, (UInt16) index);
			}
			return "";
		}

		public string getEventDescByID(int eventID)
		{
			int index = EventIDtoIndex(eventID);
			if(index >= 0 && index < EventDescs.Length) 
			{
				return clsAppGlobals.objUIText.GetText(objUIEventDesc, (UInt16) index);
			}
			return "";
		}

		#endregion
		#region IUIPerformer member
		/// <summary>
		/// The getter returns localized entry 0 of objUIType; the setter only changes the default
		/// TYPENAME.
		/// </summary>
		public string StaticTypeName
		{
			get
			{
				return clsAppGlobals.objUIText.GetText(objUIType, 0);
			}
			set
			{
				TYPENAME = value;
			}
		}
		public string StaticCategory
		{
			get
			{
				// The category text is entry 1 of ep.objCtrlTypes.
				return clsAppGlobals.objUIText.GetText(ep.objCtrlTypes, 1);
			}
		}
		public string StaticParentCategory
		{
			get
			{
				return "";
			}
		}

		public string StaticDescription
		{
			get
			{
				return clsAppGlobals.objUIText.GetText(objUIType, 1);
			}
			set
			{
				sDesc = value;
			}
		}

		public Image ImageIcon
		{
			get 
			{
				if (instImg != null) 
				{
					return instImg;
				}
				else return DefImg;
			}
			set 
			{
				instImg = value;
			}
		}
		#endregion
		#region Iepid member
		public string InstanceName 
		{
			get
			{
				// A null stored value reads as an empty string.
				object objValue = propDescs[ID_Name].objProperty.getCoreValue();
				if(objValue == null) return "";
				return objValue.ToString();
			}
			set 
			{
				propDescs[ID_Name].objProperty.setProperty(value);
				// Renaming marks the object changed.
				Changed = true;
			}
		}
		public int ID 
		{
			get 
			{
				return nID;
			}
			set 
			{
				nID = value;
			}
		}
		#endregion
		#region IProperties member
		/// <summary>
		/// Must run before InitUIRes, which copies these names and descriptions as defaults into
		/// the property tables.
		/// </summary>
		static void initPropertyNames()
		{
			PROPNames[ID_Name] = "Name";
			PROPDescs[ID_Name] = "The name";

			PROPNames[ID_LogonName] = "LogonName";
			PROPDescs[ID_LogonName] = "Log on name.";

			PROPNames[ID_FriendlyName] = "FriendlyName";
			PROPDescs[ID_FriendlyName] = "Friendly name.";
		}

		void initPropertyTypes()
		{
			propDescs[ID_Name] =
				new clsPropertyDesc(ID_Name, false, "");
			// Name is writable only at design time and carries the naming attribute. LogonName and
			// FriendlyName are read-only in both modes, since the indexer reloads them from
			// Messenger.
			propDescs[ID_Name].bRuntimeReadOnly = true;
			propDescs[ID_Name].nAttributes = (int) PROPERTY_ATTIBUTE.PROPATTR_NAMING;
			propDescs[ID_LogonName] =
				new clsPropertyDesc(ID_LogonName, false, "");
			propDescs[ID_LogonName].bReadOnly = true;
			propDescs[ID_LogonName].bRuntimeReadOnly = true;
			propDescs[ID_FriendlyName] =
				new clsPropertyDesc(ID_FriendlyName, false, "");
			propDescs[ID_FriendlyName].bReadOnly = true;
			propDescs[ID_FriendlyName].bRuntimeReadOnly = true;

			clsProperty.AssignOwner(this);
		}
		
		public int Count 
		{
			get 
			{
				return PropertyCount;
			}
		}

		public string GetPropertyName(int index) 
		{
			if(index >= 0 && index < PROPNames.Length) 
			{
				return clsAppGlobals.objUIText.GetText(objUIProperty, (UInt16) index);
			}
			return "";
		}

		public string GetPropertyDesc(int index) 
		{
			if(index >= 0 && index < PROPDescs.Length) 
			{
				return clsAppGlobals.objUIText.GetText(objUIPropertyDesc, (UInt16) index);
			}
			return "";
		}

		public clsPropertyDesc this[int index] // indexer
		{
			get
			{
				if(index >= 0 && index < propDescs.Length)
				{
					clsPropertyDesc objD = propDescs[index];
					string s;

					// LogonName and FriendlyName are reloaded from the Messenger client on every
					// read, and become an empty string if that read throws. Name is returned as
					// stored.
					switch(index)
					{		
						case (ID_LogonName):
						{
							try
							{
								s = clsProperty.ToString(msg.LocalLogonName);
							}
							catch
							{
								s="";
							}
							objD.objProperty.setProperty(s);
							break;
						}
						case (ID_FriendlyName):
						{
							try
							{
								s = clsProperty.ToString(msg.LocalFriendlyName);
							}
							catch
							{
								s="";
							}
							objD.objProperty.setProperty(s);
							break;
						}
					} // end of select
					return objD;
				} // end of index check
				return null;
			}
		}

		public clsPropertyDesc GetDescObject(int index) 
		{
			// Unlike the indexer, this returns the stored descriptor without reloading anything
			// from Messenger.
			if(propDescs != null && index >= 0 && index < propDescs.Length) 
			{
				return propDescs[index];
			}
			return null;
		}

		public void OnPropertyChange(int index, object rawData, ref bool bReload)
		{
			// Only marks the object dirty; rawData and bReload are not used.
			if(index >= 0 && index < PropertyCount) 
			{
				try
				{
					Changed = true;
				}
				catch 
				{
				}
			}
		}

		/// <summary>
		/// Designer calls this method to set/get dirty flags
		/// 
		/// This method should be called in Get Accessor, 
		/// when this object is changed by user operation.  
		/// When the value of this flag is set to true, 
		/// Designer calls method IPerformer::observe().
		/// 
		/// </summary>
		public bool Changed 
		{
			get
			{
				return bDirty;
			}
			set
			{
				// In run mode the flag is left unchanged, so run-time property changes never make
				// the object dirty.
				if(!clsAppGlobals.RunMode)
					bDirty = value;
			}
		}

		/// <summary>
		/// This method should call OnPropetyChange before returning.
		/// </summary>
		/// <param name="index">
		/// a property identifier
		/// </param>
		/// <param name="key">
		/// property identifier if the property owns multiple properties
		/// </param>
		/// <param name="oValue"> the value to be set</param>
		public void setProperty(int index, Object key, Object oValue) 
		{
			if(index >= 0 && index < propDescs.Length) 
			{
				bool bSuccess;
				// Multi-valued properties store oValue under key; single-valued ones ignore key.
				// OnPropertyChange runs only when the store reports success.
				if(propDescs[index].objProperty.IsMultipleValued()) 
				{
					bSuccess = propDescs[index].objProperty.setProperty(key, oValue);
				}
				else
				{
					bSuccess = propDescs[index].objProperty.setProperty(oValue);
				}

				if(bSuccess) 
				{
					bool b=false;
					OnPropertyChange(index, oValue, ref b);
				}
			}
		}

		public object getProperty(int index, Object key) 
		{
			// Goes through the indexer, so reading LogonName or FriendlyName pulls fresh values
			// from Messenger first; an out-of-range index gives null.
			clsPropertyDesc objDesc = this[index];
			if(objDesc != null) 
			{
				if(objDesc.objProperty.IsMultipleValued()) 
				{
					return objDesc.objProperty.getCoreValue(key);
				}
				else
				{
					return objDesc.objProperty.getCoreValue();
				}
			}
			return null;
		}
		#endregion
		#region ISerializable member
		public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context)
		{
			// Saving here and loading in the serialization constructor both go through
			// clsPerformerSerializer.
			clsPerformerSerializer perfInfo = new clsPerformerSerializer(this);
			perfInfo.Save(info, context);
		}

		protected MSN(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context)
		{
			// Init runs first so the descriptors and events exist before the serializer fills
			// them.
			Init();
			clsPerformerSerializer perfInfo = new clsPerformerSerializer(this);
			perfInfo.Load(info, context);
		}
		#endregion

		private static void InitUIRes()
		{
			// Builds every table from the static arrays, so initPropertyNames and
			// initMethodEventNames must have run. Each objMethods entry must also exist, because
			// its MethodName and MethodDesc are read below.
			objUIType = new clsUIMessages(2, CatID, 
				TYPENAME, 0, TYPENAME);
			objUIType.SetDefault(0, TYPENAME);
			objUIType.SetDefault(1, sDesc);

			objUIProperty = new clsUIMessages((UInt16) PropertyCount, CatID, TYPENAME, 
				100, "Properties");
			objUIPropertyDesc = new clsUIMessages((UInt16) PropertyCount, CatID, TYPENAME, 
				300, "Property descriptions");
			UInt16 i;
			for(i=0;i<PropertyCount;++i) 
			{
				objUIProperty.SetDefault(i, PROPNames[i]);
				objUIPropertyDesc.SetDefault(i, PROPDescs[i]);
			}
			
			objUIEvent = new clsUIMessages((UInt16) eventCount, CatID, TYPENAME, 
				600, "Events");
			objUIEventDesc = new clsUIMessages((UInt16) eventCount, CatID, TYPENAME, 
				800, "Event descriptions");
			for(i=0;i<eventCount;++i) 
			{
				objUIEvent.SetDefault(i, EventNames[i]);
				objUIEventDesc.SetDefault(i, EventDescs[i]);
			}

			objUIMethod = new clsUIMessages(MethodCount, CatID, TYPENAME, 
				1000, "Method");
			objUIMethodDesc = new clsUIMessages(MethodCount, CatID, TYPENAME, 
				1200, "Method descriptions");
			for(i=0;i<MethodCount;++i) 
			{
				objUIMethod.SetDefault(i, objMethods[i].MethodName);
				objUIMethodDesc.SetDefault(i, objMethods[i].MethodDesc);
			}
		}

		public IUIText[] GetUITexts() 
		{
			// The order is fixed: type, properties, property descriptions, events, event
			// descriptions, methods, method descriptions.
			IUIText[] objTmp = new IUIText[7];
			objTmp[0] = objUIType;
			objTmp[1] = objUIProperty;
			objTmp[2] = objUIPropertyDesc;
			objTmp[3] = objUIEvent;
			objTmp[4] = objUIEventDesc;
			objTmp[5] = objUIMethod;
			objTmp[6] = objUIMethodDesc;
			
			return objTmp;
		}

		private void msg_OnLogonResult(int hr, Messenger.IMsgrService pService) 
		{
			// An hr of zero is taken as a successful logon and fires LogOn; any other result is
			// ignored.
			if(hr==0) 
			{
				eLogOn.epHandler(this, null);
			}
		}

		private void msg_OnLogoff()
		{
			eLogOff.epHandler(this, null);
		}

		private void msg_OnLocalStateChangeResult(int hr, Messenger.MSTATE mLocalState, Messenger.IMsgrService pService)
		{
			// Reaching the online state also fires LogOn; all other states are ignored.
			if(mLocalState == Messenger.MSTATE.MS_ONLINE) 
			{
				eLogOn.epHandler(this, null);
			}
		}
	}
}
