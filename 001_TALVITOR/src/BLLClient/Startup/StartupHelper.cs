/*
 * Declares a static initialized flag beside an Initialize method whose body is empty.
 */
namespace TALVITOR.BLLClient.Startup
{
	internal class StartupHelper
	{
		private static bool initialized;

		internal static void Initialize()
		{
		}
	}
}
