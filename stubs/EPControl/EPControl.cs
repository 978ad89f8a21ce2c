// Stand-in for the host's library (EPControl): the visual-programming host can't be had here.
// It holds only what the performer, the example and the tests call, with one language of UI texts.
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace EPControl
{
	#region Interfaces
	public interface IPerformer
	{
		short Version { get; }
		IEvent getEventByID(int eventID);
	}

	public interface Iepid
	{
		string InstanceName { get; }
		int ID { get; set; }
	}

	public interface IProperties
	{
		int Count { get; }
		bool Changed { get; set; }
		clsPropertyDesc this[int index] { get; }
		clsPropertyDesc GetDescObject(int index);
		void OnPropertyChange(int index, object rawData, ref bool bReload);
		void setProperty(int index, object key, object oValue);
		object getProperty(int index, object key);
	}

	public interface IUIResource
	{
	}

	public interface IEvent
	{
		clsEPEvent getBaseEvent();
	}

	public interface IEPUIDesigner
	{
	}

	public interface IUIText
	{
	}
	#endregion

	#region Properties
	public enum PROPERTY_ATTIBUTE
	{
		PROPATTR_NAMING = 1,
		PROPATTR_PERFPROP = 2
	}

	public class EPSTDEventArgs : EventArgs
	{
	}

	public class clsProperty
	{
		bool bMultiple;
		object objValue;
		Hashtable objValues = new Hashtable();

		public clsProperty(bool bMultipleValued, object defaultValue)
		{
			bMultiple = bMultipleValued;
			objValue = defaultValue;
		}

		public bool IsMultipleValued()
		{
			return bMultiple;
		}

		public bool setProperty(object value)
		{
			objValue = value;
			return true;
		}

		public bool setProperty(object key, object value)
		{
			objValues[key] = value;
			return true;
		}

		public object getValue()
		{
			return objValue;
		}

		public object getCoreValue()
		{
			return objValue;
		}

		public object getCoreValue(object key)
		{
			return bMultiple ? objValues[key] : objValue;
		}

		public static string ToString(object value)
		{
			return value == null ? "" : value.ToString();
		}

		public static void AssignOwner(IProperties owner)
		{
			for(int i=0; i<owner.Count; ++i)
			{
				owner.GetDescObject(i).SetOwner(owner);
			}
		}
	}

	public class clsPerformerProp
	{
		public int PropertyID;
		public int AdditionalID;
	}

	public class clsPropPerformerProp : clsProperty
	{
		public clsPropPerformerProp(clsPerformerProp objProp) : base(false, objProp)
		{
		}
	}

	public class clsPropertyDesc
	{
		public clsProperty objProperty;
		public bool bReadOnly;
		public bool bRuntimeReadOnly;
		public int nAttributes;
		object objOwner;

		public clsPropertyDesc() : this(0, false, null)
		{
		}

		public clsPropertyDesc(int id, bool bMultipleValued, object defaultValue)
		{
			objProperty = new clsProperty(bMultipleValued, defaultValue);
		}

		public void SetOwner(object owner)
		{
			objOwner = owner;
		}
	}

	public class clsPropPerformerPropDesc : clsPropertyDesc
	{
		public bool bRestrictToOwner;
		public bool bAllowInPlaceEdit = true;
	}

	public class clsPropEventDesc : clsPropertyDesc
	{
		public bool bWritableEvent = true;

		public clsPropEventDesc(int id, bool bMultipleValued, clsEventID defaultValue) 
			: base(id, bMultipleValued, defaultValue)
		{
		}
	}

	public class clsPropActionsDesc : clsPropertyDesc
	{
		public clsPropActionsDesc(int id, bool bMultipleValued) : base(id, bMultipleValued, null)
		{
		}
	}
	#endregion

	#region Methods and actions
	public class clsMethod
	{
		public object owner;
		string sName;
		string sDesc;
		string[] ParamNames;
		string[] ParamDescs;
		clsPropertyDesc[] ParamTypes;

		public clsMethod(string name, string description, int id, int nParams)
		{
			sName = name;
			sDesc = description;
			ParamNames = new string[nParams];
			ParamDescs = new string[nParams];
			ParamTypes = new clsPropertyDesc[nParams];
		}

		public int ParamCount
		{
			get
			{
				return ParamTypes.Length;
			}
		}

		public string MethodName
		{
			get
			{
				return sName;
			}
		}

		public string MethodDesc
		{
			get
			{
				return sDesc;
			}
		}

		public void SetDescription(string name, string description)
		{
			sName = name;
			sDesc = description;
		}

		public void setParamDesc(int index, string name, string description)
		{
			ParamNames[index] = name;
			ParamDescs[index] = description;
		}

		public void setParameterType(int index, clsPropertyDesc objType)
		{
			ParamTypes[index] = objType;
		}

		public clsPropertyDesc getParameterType(int index)
		{
			return ParamTypes[index];
		}
	}

	public class clsMethodSetProp : clsMethod
	{
		public clsMethodSetProp(string name, string description, int id, int nParams) 
			: base(name, description, id, nParams)
		{
		}
	}

	public class clsAction
	{
		public int nMethodID;
		public clsProperty[] methodParams;
	}

	public class clsPerformer
	{
		public int ControlID;
		public int PageID;
	}

	public class clsEventID
	{
		public int EventID;
		public clsPerformer EventOwner;
	}

	public class clsPerformerActions
	{
		public bool bIsTask;
		public int ActionID;
	}
	#endregion

	#region Events
	public class clsTask
	{
		Action objDo;

		public clsTask(Action objDo)
		{
			this.objDo = objDo;
		}

		public void Run()
		{
			objDo();
		}
	}

	public class clsEPEvent : IEvent
	{
		clsTask objTask;

		public clsEPEvent(int id)
		{
		}

		public clsEPEvent getBaseEvent()
		{
			return this;
		}

		public void setTask(clsTask task)
		{
			objTask = task;
		}

		public void epHandler(object sender, EPSTDEventArgs e)
		{
			if(objTask != null) objTask.Run();
		}
	}
	#endregion

	#region UI texts and globals
	public class clsUIMessages : IUIText
	{
		internal string[] sTexts;

		public clsUIMessages(UInt16 count, UInt16 catID, string typeName, UInt16 firstID, string blockName)
		{
			sTexts = new string[count];
		}

		public void SetDefault(UInt16 index, string text)
		{
			sTexts[index] = text;
		}
	}

	public class clsUITextReader
	{
		public string GetText(clsUIMessages block, UInt16 index)
		{
			return block.sTexts[index];
		}
	}

	public static class ep
	{
		public static clsUIMessages objCtrlTypes = CtrlTypes();

		static clsUIMessages CtrlTypes()
		{
			clsUIMessages objTypes = new clsUIMessages(2, 0, "ep", 0, "Control types");
			objTypes.SetDefault(0, "Controls");
			objTypes.SetDefault(1, "Performers");
			return objTypes;
		}
	}

	public static class clsAppGlobals
	{
		public static clsUITextReader objUIText = new clsUITextReader();
		public static Func<bool, int, clsTask> OnLoadEventHandler;
		public static bool RunMode = false;

		public static void NotifyException(object sender, Exception e)
		{
			Console.Error.WriteLine(e.Message);
		}
	}
	#endregion

	#region Serialization
	public class clsPerformerSerializer
	{
		IPerformer objPerformer;

		public clsPerformerSerializer(IPerformer performer)
		{
			objPerformer = performer;
		}

		public void Save(SerializationInfo info, StreamingContext context)
		{
			IProperties objProps = (IProperties) objPerformer;
			info.AddValue("Version", objPerformer.Version);
			info.AddValue("ID", ((Iepid) objPerformer).ID);
			for(int i=0; i<objProps.Count; ++i)
			{
				info.AddValue("Property" + i, objProps.getProperty(i, null));
			}
		}

		public void Load(SerializationInfo info, StreamingContext context)
		{
			IProperties objProps = (IProperties) objPerformer;
			((Iepid) objPerformer).ID = info.GetInt32("ID");
			for(int i=0; i<objProps.Count; ++i)
			{
				objProps.setProperty(i, null, info.GetValue("Property" + i, typeof(object)));
			}
		}
	}
	#endregion
}
