/*
 * Thin subclasses of WinForms and DevExpress controls, where only the combo box adds behaviour.
 * Its items are expected to show a bracketed key before their text, such as "[A01]Sales". It can
 * select an item by that key, and it can read the key back out of the current text or any given
 * string.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.Utils;

namespace TALVITOR.Win.Forms
{
    public class CLLinkLabel : LinkLabel
    {
        public CLLinkLabel()
        { }
    }
    public class CLGroupBox :GroupControl
    {
        public CLGroupBox()
        { }
    }

    public class CLComboBox : ComboBoxEdit
    {
           public CLComboBox()
        {  }

        public void SetlectComboItem(string comboKey)
        {
            // An empty key clears the selection instead of searching.
            if (comboKey.Length == 0)
            {
                base.SelectedIndex = -1;
                return;
            }

            // Wrapping the key in brackets makes "1" match "[1]..." but not "[10]...". The first
            // item whose text starts with it is selected.
            comboKey = "[" + comboKey+"]";
            foreach (object objValue in base.Properties.Items)
            {
                if (objValue.ToString().StartsWith(comboKey))
                {
                    base.SelectedItem = objValue;
                    return;
                }
            }
            // If no item matches, the selection is cleared.
            base.SelectedIndex = -1;
        }

        #region CLComboBox扩展方法：GetKeyFromComboItem(), SelectComboItem()
        /// <summary>
        /// 根据ComboBoxEx当前项的文本内容中获取Key字段<br></br>
        /// KEY必须在显示文本的前面，使用格式化的值显示
        /// </summary>
        /// <returns></returns>
        public string GetKeyFromComboItem()
        {
            return GetKeyFromComboItem(this.Text);
        }

        /// <summary>
        /// 根据ComboBoxEx当前格式化的字符串中获取Key字段<br></br>
        /// KEY必须在显示文本的前面，使用格式化的值显示
        /// </summary>
        /// <param name="comboString">格式化的Combo文本</param>
        /// <returns></returns>
        public string GetKeyFromComboItem(string comboString)
        {
            // For "[A01]Sales", the index is 4 and Substring(1, 3) gives "A01". The first
            // character is skipped without checking that it is "[".
            int index = comboString.IndexOf("]");
            // If "]" is missing, or is the first character, the result is string.Empty.
            if (index > 0)
                return comboString.Substring(1, index - 1);

            return string.Empty;
        }
        #endregion
    }

    #region CLCheckedListBox 控件
    /// <summary>
    /// 选择框
    /// </summary>
    public class CLCheckedListBox : CheckedListBoxControl
    {
        public CLCheckedListBox()
        {

        }

    }
    #endregion
}
