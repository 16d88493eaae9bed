using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValdeLor.Collections;

namespace UML13
{
	/// <summary>
	/// The model base: the set of model elements cached from Rose, and the messages that Rose's
	/// events send to the client tools.
	/// </summary>
	public class MBase : Set
	{
		public static WinCommMgr _winCommMgr = new WinCommMgr();

		// Lock and Unlock may come from different threads, so this is a semaphore, not a monitor.
		private SemaphoreSlim _lock = new SemaphoreSlim(1, 1);

		/// <summary>Sends a message from the named tool to every other registered tool.</summary>
		public void notify(String tool_name, int type, String description, Object reference)
		{
			long time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			_winCommMgr.sendMessage(new WinMessage(_winCommMgr.getClientToolId(tool_name), type, description, reference, time));
		}

		/// <summary>Waits at most timeout milliseconds (-1: without limit) for the lock.</summary>
		public bool Lock(int timeout)
		{
			return _lock.Wait(timeout);
		}

		public void Unlock()
		{
			_lock.Release();
		}

		/// <summary>Drops every cached element.</summary>
		public void dispose()
		{
			Clear();
		}

		/// <summary>Loads the classes of Rose's current model, late-bound as Rose's COM objects are.</summary>
		public void cache()
		{
			Object rose = RoseAddIn.Application._rose;
			if (rose == null)
				return;
			Object model = call(rose, "CurrentModel", BindingFlags.GetProperty);
			Object classes = call(model, "GetAllClasses", BindingFlags.InvokeMethod);
			int count = Convert.ToInt32(call(classes, "Count", BindingFlags.GetProperty));
			// Rose's collections count from 1
			for (int i = 1; i <= count; i++)
				Insert(call(classes, "GetAt", BindingFlags.InvokeMethod, i));
		}

		private static Object call(Object target, String name, BindingFlags flags, params Object[] args)
		{
			return target.GetType().InvokeMember(name, flags, null, target, args);
		}

		/// <summary>Shows the registered tools, with their ids, until OK is pressed.</summary>
		public void optionsDlg()
		{
			Form form = new Form();
			form.Text = "Options";
			ListBox list = new ListBox();
			list.Dock = DockStyle.Fill;
			ArrayList tools = _winCommMgr.getClientTools();
			for (int id = 0; id < tools.Count; id++)
				list.Items.Add(tools[id] + " (" + id + ")");
			Button ok = new Button();
			ok.Text = "OK";
			ok.Dock = DockStyle.Bottom;
			ok.DialogResult = DialogResult.OK;
			form.Controls.Add(list);
			form.Controls.Add(ok);
			form.AcceptButton = ok;
			form.ShowDialog();
		}
	}
}
