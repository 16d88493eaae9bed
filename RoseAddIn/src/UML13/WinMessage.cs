using System;

namespace UML13
{
	/// <summary>
	/// A message from the model base to its client tools: who sent it, what happened, and when.
	/// </summary>
	public class WinMessage
	{
		private int _origin;
		private int _type;
		private String _description;
		private Object _reference;
		private long _time;

		public WinMessage(int origin, int type, String description, Object reference, long time)
		{
			_origin = origin;
			_type = type;
			_description = description;
			_reference = reference;
			_time = time;
		}

		/// <summary>The id of the tool that sent the message, or -1 for Rose itself.</summary>
		public int getOrigin()
		{
			return _origin;
		}

		public int getType()
		{
			return _type;
		}

		public String getDescription()
		{
			return _description;
		}

		public Object getReference()
		{
			return _reference;
		}

		/// <summary>When the message was sent, in milliseconds since 1970.</summary>
		public long getTime()
		{
			return _time;
		}
	}
}
