// Stand-in for an obfuscator's string table: the original assembly decoded the strings that
// ZipHelper and XMLHelper ask for by number. Nothing is decoded here; every id gives an empty
// string.

namespace PRyNfW6mjuaTGj2S0j
{
    internal class x2e4SAFyXo7xT4t2H1
    {
        internal static object x18ZyIKtY(int id)
        {
            return string.Empty;
        }
    }
}

namespace TALVITOR.Utility
{
    internal class SystemMsg
    {
        internal static string GetString(int id)
        {
            return string.Empty;
        }
    }
}
