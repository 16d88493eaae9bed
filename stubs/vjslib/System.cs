// Stands in for the J# runtime (vjslib): java.lang.System.exit.
namespace java.lang
{
	public class System
	{
		/// <summary>Ends the process with the given status.</summary>
		public static void exit(int status)
		{
			global::System.Environment.Exit(status);
		}
	}
}
