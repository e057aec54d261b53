/*
 * Saves the active DevExpress skin name to skin.ini in the current directory and restores it
 * later, using a fixed skin when no name is stored.
 */
using DevExpress.LookAndFeel;
using TALVITOR.Utility;

namespace TALVITOR.Win.Designer
{
    public class SkinHelper
    {
        /// <summary>
        /// 应用默认皮肤样式
        /// </summary>
        public static void ApplyDefaultSkinStyle()
        {
            string path = FileHelper.GetCurrentDirectory() + "\\skin.ini";
            INIFile ini = new INIFile(path);
            string skinStyle = ini.IniReadValue("skin", "name");
            // A stored empty name counts as no choice and takes the fixed default.
            if (skinStyle.Length > 0)
            {
                UserLookAndFeel.Default.SetSkinStyle(skinStyle);
            }
            else
            {
                UserLookAndFeel.Default.SetSkinStyle("London Liquid Sky");
            }
        }

        /// <summary>
        /// 保存默认皮肤样式
        /// </summary>
        public static void SaveDefaultSkinStyle()
        {
            string path = FileHelper.GetCurrentDirectory() + "\\skin.ini";
            INIFile ini = new INIFile(path);
            // Stores the skin active at call time under section skin, key name, the same pair read
            // back above.
            ini.IniWriteValue("skin", "name", UserLookAndFeel.Default.ActiveSkinName);
        }
    }
}
