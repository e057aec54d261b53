/*
 * Shows a small dialog that titles itself with a caption and prefills one input box. Once OK or
 * Enter closes it with DialogResult.OK, the caller reads the entered text through InputText.
 */
using System;
using System.Windows.Forms;

namespace TALVITOR.Win
{
    /// <summary>
    /// 输入单个内容的弹出框  
    /// </summary>
    public partial class InputSingleTextForm : TALVITOR.Win.Forms.CLForm
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="text"></param>
        /// <param name="dataType"></param>
        public InputSingleTextForm(string caption, string text, TALVITOR.Entity.DataTypeEnum dataType)
        {
            InitializeComponent();
            this.clGroupBox1.Text = this.Text = caption;

            // DateTime values switch the box to a date editor instead of setting DataType; every
            // other type is applied as DataType.
            if (dataType == TALVITOR.Entity.DataTypeEnum.DateTime)
            {
                this.txt.AsTextEditType = Forms.TextEditTypeEnum.DateEdit;
            }
            else
            {
                this.txt.DataType = dataType;
            }

            this.txt.Text = text;
        }

        /// <summary>
        /// 获得输入的文本值  
        /// </summary>
        public string InputText
        {
            get { return this.txt.Text; }
        }

        private void InputSingleTextForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                return;
            }

            // KeyPreview lets the form see keys typed in the box. Enter presses OK only when the
            // box holds text, so pressing Enter on an empty value does nothing.
            if (e.KeyCode == Keys.Enter)
            {
                if (this.txt.Text.Length > 0)
                {
                    this.btnEnter.PerformClick();
                }
            }
        }
    }
}
