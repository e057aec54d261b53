/*
 * Converts fonts to and from comma-separated text. GetFontFamily writes a stored form with 1/0
 * style flags, and BuildFontbyFamily parses that form back into a Font. The string overload of
 * GetFontFamilyText parses a stored string and renders it in the display form, which lists style
 * letters.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TALVITOR.Utility
{
    //フォント関連のヘルパー関数
    public class FontHelper
    {
        /// <summary>
        /// FontからFontFamilyのテキスト表現を作る
        /// </summary>
        /// <param name="ft">フォント情報</param>
        /// <returns></returns>
        public static string GetFontFamilyText(Font ft)
        {
            // The size uses the current culture's format, and a letter is appended only for each
            // style that is set, e.g. bold 9pt Arial gives "Arial,9,B".
            return ft.FontFamily.Name + "," + ft.Size.ToString() +
                ((ft.Bold) ? "," + "B" : "") + ((ft.Italic) ? "," + "I" : "") +
                ((ft.Underline) ? "," + "U" : "") +
                ((ft.Strikeout) ? "," + "S" : "");
        }

        /// <summary>
        /// FontFamilyのテキスト表現から表示用のテキストを作る
        /// </summary>
        /// <param name="fontfamily">フォント情報を表すテキスト</param>
        /// <returns></returns>
        public static string GetFontFamilyText(string fontfamily)
        {
            // Empty input returns empty text rather than describing a default font.
            if (fontfamily.Length == 0)
                return string.Empty;
            else
                return GetFontFamilyText(BuildFontbyFamily(fontfamily));
        }

        /// <summary>
        /// Fontのファミリスタイルを構築する
        /// </summary>
        /// <param name="ft"></param>
        /// <returns></returns>
        public static string GetFontFamily(Font ft)
        {
            // InvariantCulture keeps the decimal separator as '.', so the size adds no comma that
            // would shift fields; e.g. bold 9.5pt Arial gives "Arial,9.5,1,0,0,0".
            return ft.FontFamily.Name + "," + ft.Size.ToString(CultureInfo.InvariantCulture) +
                "," + ((ft.Bold) ? "1" : "0") + "," + ((ft.Italic) ? "1" : "0") +
                "," + ((ft.Underline) ? "1" : "0") + "," + ((ft.Strikeout) ? "1" : "0");
        }


        /// <summary>
        /// 指定のFamilyから、Fontを構築する
        /// </summary>
        /// <param name="fontfamily"></param>
        /// <returns></returns>
        public static Font BuildFontbyFamily(string fontfamily)
        {
            // Expected fields are name, size, bold, italic, underline and strikeout, in that
            // order.
            string[] sep = fontfamily.Split(new char[] { ',' });
            FontStyle fs;
            // With fewer than two fields, such as a bare name, SystemFonts.DefaultFont is
            // returned.
            if (sep.Length >= 2)
            {
                fs = FontStyle.Regular;
                // Style flags are read only when all six fields exist; two to five fields yield a
                // Regular font.
                if (sep.Length >= 6)
                {
                    if (sep[2] == "1")
                        fs |= FontStyle.Bold;
                    if (sep[3] == "1")
                        fs |= FontStyle.Italic;
                    if (sep[4] == "1")
                        fs |= FontStyle.Underline;
                    if (sep[5] == "1")
                        fs |= FontStyle.Strikeout;
                    return new Font(sep[0], float.Parse(sep[1], CultureInfo.InvariantCulture), fs);
                }
                else
                    return new Font(sep[0], float.Parse(sep[1], CultureInfo.InvariantCulture), fs);
            }
            else
                return SystemFonts.DefaultFont;
        }
    }
}
