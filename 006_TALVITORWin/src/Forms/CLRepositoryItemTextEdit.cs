using System.Text.RegularExpressions;
using DevExpress.XtraEditors.Repository;
using TALVITOR.Entity;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 表格中使用的文本编辑器，按数据类型限制录入的字符
    /// </summary>
    public class CLRepositoryItemTextEdit : RepositoryItemTextEdit
    {
        private DataTypeEnum _datatype = DataTypeEnum.String;

        public CLRepositoryItemTextEdit()
        {
            this.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(CLRepositoryItemTextEdit_EditValueChanging);
        }

        /// <summary>
        /// 录入的数据类型，与CLButtonEdit.DataType相同：Numeric可带符号和小数点，Integer可带符号，
        /// Double可带小数点，Int只能是数字，其它类型不限制
        /// </summary>
        public DataTypeEnum DataType
        {
            get { return _datatype; }
            set { _datatype = value; }
        }

        /// <summary>
        /// The typed text is checked as it changes, so a partial number such as "-" or "1." is
        /// kept, while a letter or a second point cancels the change.
        /// </summary>
        private void CLRepositoryItemTextEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            string pattern;
            if (_datatype == DataTypeEnum.Numeric)
                pattern = @"^-?[0-9]*\.?[0-9]*$";
            else if (_datatype == DataTypeEnum.Integer)
                pattern = "^-?[0-9]*$";
            else if (_datatype == DataTypeEnum.Double)
                pattern = @"^[0-9]*\.?[0-9]*$";
            else if (_datatype == DataTypeEnum.Int)
                pattern = "^[0-9]*$";
            else
                return;
            string text = e.NewValue as string;
            if (text != null && !Regex.IsMatch(text, pattern))
                e.Cancel = true;
        }
    }
}
