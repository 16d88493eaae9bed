using System;
using System.Windows.Forms;
using UML13;

namespace RoseAddIn
{
	/// <summary> RoseAddin is the class that gets accessed by Rose at runtime as
	/// an add-in. Rose automatically calls OnAppInit() as soon as RoseAddin is
	/// loaded. RoseAddin is under control of Rose until onShutdownCallback() is
	/// called, at which point it should stop using any RoseByLine objects.
	/// </summary>
	[System.Runtime.InteropServices.Guid("3DB7FF67-113C-44dc-BD8F-857137FE0BF9"), System.Runtime.InteropServices.ProgId("RoseAddIn.Application"), com.ms.vjsharp.cor.JavaInterfaces("1;RoseAddIn/IApplication;")]
	public partial class Application : IApplication
	{
		/// <summary>
		/// Each instance starts with no message read, and InitBlock records it in the static _self
		/// so the shutdown callback can drop it.
		/// </summary>
		public Application()
		{
			InitBlock();
		}
		
		private void  InitBlock()
		{
			_description = null;
			// -1 marks "no message" for origin, type and time, the same sentinels
			// getRemoteMBaseMessage writes when nothing is waiting.
			_origin = - 1;
			_reference = null;
			_type = - 1;
			_time = - 1;
			_self = this;
		}
		// this and the SecurityID are externaly visible
		public virtual void  OnDeactivate(System.Object roseApplication)
		{
			// Deactivation is sent with event code 2, the same code onShutdownCallback uses, so
			// only the "shutdown" description tells the two apart.
			MElement._mbase.notify("Rational Rose", 2, "", roseApplication);
		}

		public virtual void  OnNewModel(System.Object roseApplication)
		{
			MElement._mbase.notify("Rational Rose", 20, "", roseApplication);
		}

		public virtual void  OnOpenModel(System.Object roseApplication)
		{
			MElement._mbase.notify("Rational Rose", 21, "", roseApplication);
		}
		
		public virtual void  OnCloseModel(System.Object roseApplication)
		{
			MElement._mbase.notify("Rational Rose", 22, "", roseApplication);
		}
		public virtual void  OnCancelModel(System.Object roseApplication, System.Object unit)
		{
			// Cancel and save pass null, not the Rose application, so listeners of codes 23 and 24
			// get no reference.
			MElement._mbase.notify("Rational Rose", 23, "", null);
		}
		public virtual void  OnSaveModel(System.Object roseApplication, System.Object unit, bool bInIgnoreSubUnits)
		{
			MElement._mbase.notify("Rational Rose", 24, "", null);
		}
		
		public virtual void  OnNewModelElement(System.Object roseApplication, System.Object item)
		{
		}
		public virtual void  OnModifiedModelElement(System.Object roseApplication, System.Object item, int reason)
		{
			// nothing
		}
		public virtual void  OnModifiedModelElementEx(System.Object roseApplication, System.Object item, int reason, System.Object info)
		{
			// we are only interested in OnModifiedModelElementEx for TaggedValues,
			// if it is not tagged value, then we don't need it
			if (reason == 122)
			{
				MElement._mbase.notify("Rational Rose", 32, "[taggedValues]", item);
			}
		}
		public virtual void  OnDeletedModelElement(System.Object roseApplication, System.Object item)
		{
			// nothing
		}
		public virtual void  OnDeletedModelElementEx(System.Object roseApplication, System.Object item, System.Object parentItem)
		{
			// nothing
		}
		public virtual bool OnSelectedContextMenuItem(System.Object roseApplication, System.String name)
		{
			// allows the add-in to handle this context menu item
			return true;
		}
		public virtual bool OnEnableContextMenuItems(System.Object roseApplication, int itemType)
		{
			// Returning true leaves every context menu item enabled whatever the item type.
			return true;
		}
		public virtual bool OnPropertySpecOpen(System.Object roseApplication, System.Object roseItem)
		{
			return true;
		}
		// Description: Rose automatically calls OnAppInit() as soon as RoseAddin is
		// loaded.
		public virtual void  OnAppInit(System.Object roseApplication)
		{
			_rose = roseApplication;
			MessageBox.Show("appinit");
		}

		public virtual void  defineOptions(System.Object roseApplication)
		{
			MElement._mbase.optionsDlg();
		}
		
		public virtual void  cache(System.Object roseApplication)
		{
			MBase m = MElement._mbase;
			// The repository is held locked while its contents are disposed and reloaded, so no
			// other user sees it half-built; it is unlocked even if dispose or cache throws.
			m.Lock(- 1);
			try
			{
				m.dispose();
				m.cache();
			}
			finally
			{
				m.Unlock();
			}
		}

		// this is exernal visible
		public virtual void  doLock()
		{
			MessageBox.Show("Lock(");
		}
		// this is exernal visible
		public virtual void  doUnlock()
		{
			MessageBox.Show("unlock");
		}
		
		// the return value is the current transaciton count
		// this is externaly visible
		public virtual int registerRemoteMBase(System.String tool_name)
		{
			// The returned id is what the tool must pass to getRemoteMBaseMessage; catchUp runs
			// before returning so the tool starts from the current state.
			int id = MBase._winCommMgr.registerClientTool(tool_name);
			MBase._winCommMgr.catchUp(id);
			return id;
		}
		
		/// <summary>The description of the last message ready. </summary>
		/// <returns> The description of the last message read.
		/// </returns>
		// This is externally visible.
		public virtual System.String getDescription()
		{
			return _description;
		}
		
		/// <summary>The origin of the last message ready. </summary>
		/// <returns> The orrigin of the last message read.
		/// </returns>
		// This is externally visible.
		public virtual int getOrigin()
		{
			return _origin;
		}
		/// <summary>The reference of the last message ready. </summary>
		/// <returns> The reference of the last message read.
		/// </returns>
		// This is externally visible.
		public virtual Object getReference()
		{
			return _reference;
		}
		
		/// <summary>The type of the last message ready. </summary>
		/// <returns> The type of the last message read.
		/// </returns>
		// This is externally visible.
		public virtual int getTypeX()
		{
			return _type;
		}
		
		/// <summary>The time of the last message ready. </summary>
		/// <returns> The time of the last message read.
		/// </returns>
		// This is externally visible.
		public virtual long getTime()
		{
			return _time;
		}
		
		/// <summary>getRemoteMBaseMessage gets the next available messge, if there is any,
		/// and returns true; otherwise, it returns false.
		/// </summary>
		// This is externally visible.
		public virtual bool getRemoteMBaseMessage(int tool_id)
		{
			// Results go into instance fields, so the getters must be read after this call and
			// before the next one, and callers sharing this object overwrite each other's message.
			if (MBase._winCommMgr.isMessageAvailable(tool_id))
			{
				WinMessage m = MBase._winCommMgr.receiveMessage(tool_id);
				_description = m.getDescription();
				_origin = m.getOrigin();
				_reference = m.getReference();
				_type = m.getType();
				_time = m.getTime();
				return true;
			}
			else
			{
				// When no message is waiting the previous message is cleared, so the getters never
				// return stale data after a false result.
				_description = null;
				_origin = - 1;
				_reference = null;
				_type = - 1;
				_time = - 1;
				return false;
			}
		}
		
		// This is externally visible
		public virtual System.String getSecurityID()
		{
			return WinSecurityService.DEFAULT_SECURITY_ID;
		}
		
		// This is externally visible
		public virtual void  onKeyboardMouseCallback(int code, int key)
		{
			MElement._mbase.notify("Rational Rose", code, key.ToString(), _rose);
		}

		// This is externally visible
		public virtual void  onShutdownCallback()
		{
			// Event 2 with "shutdown" is sent while _rose is still set, so listeners still get the
			// Rose reference.
			MElement._mbase.notify("Rational Rose", 2, "shutdown", _rose);
			_rose = null;
			_self = null;
			// Ends the whole process right after the statics are cleared; nothing after this call
			// runs.
			java.lang.System.exit(0);
		}
		[
		System.Runtime.InteropServices.DllImport("RoseHook.dll", EntryPoint = "doHook"), com.ms.vjsharp.cor.JavaFlags(266)]
		private static extern bool doHook();
		[
		com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), com.ms.vjsharp.cor.JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[
		com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		// this is externaly visible.
		// the purpose for keep all RoseByLine related codes in this object is to
		// make this self contained.  when we need to kill it after Rose decides to shut down
		// we will nuke the rosebyLine object.
		public static System.Object _rose;
		/// <summary>
		/// Holds the most recently built instance; cleared on shutdown.
		/// </summary>
		public static System.Object _self;
		private System.String _description;
		private int _origin;
		private System.Object _reference;
		private int _type;
		private long _time;
	}
}
