using System;
using System.Collections;

namespace UML13
{
	/// <summary>
	/// The exchange of messages between the model base and its client tools, in process. Each
	/// tool gets an id, in the order of registration, and a queue of the messages waiting for it.
	/// </summary>
	public class WinCommMgr
	{
		// the name of each registered tool, by id
		private ArrayList _tools = new ArrayList();
		// the queue of waiting messages of each registered tool, by id
		private ArrayList _queues = new ArrayList();
		// every message sent so far, oldest first
		private ArrayList _sent = new ArrayList();

		/// <summary>Registers a tool and returns its new id.</summary>
		public int registerClientTool(String tool_name)
		{
			_tools.Add(tool_name);
			return _queues.Add(new Queue());
		}

		/// <summary>The names of the registered tools; a tool's id is its index.</summary>
		public ArrayList getClientTools()
		{
			return _tools;
		}

		/// <summary>The id under which a tool of that name registered last, or -1 when none did.</summary>
		public int getClientToolId(String tool_name)
		{
			return _tools.LastIndexOf(tool_name);
		}

		/// <summary>Queues for the tool every message sent so far, oldest first.</summary>
		public void catchUp(int id)
		{
			foreach (WinMessage m in _sent)
				((Queue)_queues[id]).Enqueue(m);
		}

		/// <summary>Queues the message for every registered tool but its origin.</summary>
		public void sendMessage(WinMessage m)
		{
			_sent.Add(m);
			for (int id = 0; id < _queues.Count; id++)
				if (id != m.getOrigin())
					((Queue)_queues[id]).Enqueue(m);
		}

		public bool isMessageAvailable(int id)
		{
			return id >= 0 && id < _queues.Count && ((Queue)_queues[id]).Count > 0;
		}

		/// <summary>Takes the tool's oldest waiting message.</summary>
		public WinMessage receiveMessage(int id)
		{
			return (WinMessage)((Queue)_queues[id]).Dequeue();
		}
	}
}
