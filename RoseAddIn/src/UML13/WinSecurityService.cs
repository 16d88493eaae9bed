using System;

namespace UML13
{
	/// <summary>
	/// The security of the exchange between the model base and its client tools.
	/// </summary>
	public class WinSecurityService
	{
		public const String DEFAULT_SECURITY_ID = "default";
	}
}
