// Stand-in for an obfuscator start-up call (the original is not in the repo): it does nothing.
namespace Startup
{
	internal static class SetupRunner
	{
		internal static void Run()
		{
		}
	}
}
