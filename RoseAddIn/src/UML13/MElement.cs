using System;

namespace UML13
{
	/// <summary>
	/// The root of the model elements; its static _mbase is the one model base that every
	/// call from Rose finds.
	/// </summary>
	public class MElement
	{
		public static MBase _mbase = new MBase();
	}
}
