// Stand-in for an obfuscator start-up call (the original is not in the repo): it does nothing.
namespace App.Bootstrap
{
	internal static class WarmUpProbe
	{
		internal static void WarmUp()
		{
		}
	}
}
