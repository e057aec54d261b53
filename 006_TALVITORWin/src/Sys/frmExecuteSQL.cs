/*
 * Lets the user load SQL text from a file or type it into the memo box, then run it against the
 * operation database through the helper for the configured provider. Import fills the box from the
 * chosen file. Execute passes the whole box text and the shared connection string to that helper.
 * Errors from either action are shown in a message box instead of propagating, and the form stays
 * open.
 */
using System;
using System.Windows.Forms;
using TALVITOR.Win.Forms;
using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.Win.Sys
{
    public partial class frmExecuteSQL : CLForm
    {
        public frmExecuteSQL()
        {
            InitializeComponent();
        }

        private void btnImportSQL_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "Sql files (*.Sql,*.txt)|*.Sql;*.txt";
                dlg.FilterIndex = 2;
                dlg.RestoreDirectory = true;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string strSQL = FileHelper.ReadStringFromFile(dlg.FileName);
                    // Replaces any text already in the box; it does not append.
                    this.txtSQL.Text = strSQL;
                }
            }
            catch(Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "导入SQL");
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnExcute_Click(object sender, EventArgs e)
        {
            try
            {
                // The whole memo text goes to the helper as one string and is not split into
                // statements. A provider other than the three cases below runs nothing and shows
                // no message.
                switch (PubConstant.GetDBProvider(DatabaseType.OperationDB))
                {
                    case DBProviderEnum.SqlServer:
                        SqlHelper.ExecuteSql(this.txtSQL.Text, PubConstant.ConnectionString);
                        break;
                    case DBProviderEnum.Oracle:
                        OracleHelper.ExecuteSql(this.txtSQL.Text, PubConstant.ConnectionString);
                        break;
                    case DBProviderEnum.OleDb:
                        OleDbHelper.ExecuteSql(this.txtSQL.Text, PubConstant.ConnectionString);
                        break;
                }
            }
            catch(Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message,this.Text);
            }
        }
    }
}
