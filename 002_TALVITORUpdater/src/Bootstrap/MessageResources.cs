// Stand-in for the obfuscator's hidden string table (the original is not in the repo): it decodes
// nothing, so every hidden string comes back empty.
namespace ResourceHelper
{
	internal static class MessageResources
	{
		internal static string x18ZyIKtY(int id)
		{
			return string.Empty;
		}
	}
}
