using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using TALVITOR.Entity;
using TALVITOR.Win;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;
using TALVITOR.Win.POSControls;
using TALVITOR.Win.Register;
using Xunit;

namespace TALVITOR.Tests
{
    // Screens of TALVITOR.Win; run under Xvfb (.ci/run).
    public class WinTests
    {
        [Fact]
        public void MsgBox_InputForm_ReturnsTypedText()
        {
            Timer t = new Timer { Interval = 50 };
            t.Tick += delegate
            {
                Form f = Application.OpenForms.OfType<InputSingleTextForm>().FirstOrDefault();
                if (f == null || !f.Visible) return;
                t.Stop();
                f.Controls.Find("txt", true)[0].Text = "新值";
                ((CLButton)f.Controls.Find("btnEnter", true)[0]).PerformClick();
            };
            t.Start();
            string content = "旧值";
            Assert.Equal(DialogResult.OK, MsgBox.ShowInputForm(ref content, "输入"));
            Assert.Equal("新值", content);
        }

        // 数量输入: a quick second press on a key types it again (Mono sends it as a double-click).
        [Fact]
        public void InputNumber_QuickPressesEachTypeTheKey()
        {
            using (TALVITOR.Win.POSControls.frmInputNumber form = new TALVITOR.Win.POSControls.frmInputNumber("数量", DataTypeEnum.Numeric))
            {
                form.Show();
                Application.DoEvents();
                CLButton one = form.Controls.Find("key", true)[0].Controls.OfType<CLButton>().First(b => b.Text == "1");
                System.Reflection.MethodInfo wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                // button down, up, double-click, up
                foreach (int msg in new[] { 0x201, 0x202, 0x203, 0x202 })
                {
                    wndProc.Invoke(one, new object[] { Message.Create(one.Handle, msg, (System.IntPtr)1, System.IntPtr.Zero) });
                }
                Assert.Equal("11", form.InputString);
            }
        }

        [Fact]
        public void CLGrid_BuildsColumnsAndSumsFromSettings()
        {
            DataTable set = new DataTable();
            foreach (string c in "cfldcode,ccaption,cformat".Split(',')) set.Columns.Add(c);
            foreach (string c in "icolpos,icolwidth,itextalign".Split(',')) set.Columns.Add(c, typeof(int));
            foreach (string c in "bvisible,bsysflag,bfixed,bmergerow,bprint,bneedsum,bneedsubsum".Split(',')) set.Columns.Add(c, typeof(bool));
            set.Rows.Add("qty", "数量", "", 2, 80, 7, true, false, false, false, true, true, false);
            set.Rows.Add("code", "编码", "", 1, 100, 1, true, false, false, false, false, false, false);
            set.Rows.Add("memo", "备注", "", 3, 100, 1, false, false, false, false, true, false, false);
            set.Rows.Add("id", "ID", "", 0, 100, 1, false, true, false, false, false, false, false);

            CLGrid grid = new CLGrid();
            grid.MainView = new GridView();
            grid.CreateGridColumns(set);
            grid.CreateSummaryByColumnSettings(set);
            GridView v = (GridView)grid.MainView;

            // Hidden columns are left out unless they are system columns, which stay hidden.
            Assert.Equal(new[] { "id", "code", "qty" }, v.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Select(c => c.FieldName));
            Assert.False(v.Columns["id"].Visible);
            Assert.Equal("数量", v.Columns["qty"].Caption);
            Assert.True(((GridColumnOption)v.Columns["qty"].Tag).AllowSum);
            Assert.Equal(SummaryItemType.Sum, v.Columns["qty"].SummaryItem.SummaryType);
            // The first visible column carries the "合计:" caption of the footer.
            Assert.Equal(SummaryItemType.Custom, v.Columns["code"].SummaryItem.SummaryType);
            Assert.Equal("合计:", v.Columns["code"].SummaryItem.DisplayFormat);
            Assert.True(v.OptionsView.ShowFooter);
        }

        // Printing a list: equal cells at the end of a merged column are merged as well.
        [Fact]
        public void CLGrid_PrintMergesTheLastRunOfEqualCells()
        {
            DataTable set = new DataTable();
            foreach (string c in "cfldcode,ccaption,cformat".Split(',')) set.Columns.Add(c);
            foreach (string c in "icolpos,icolwidth,itextalign".Split(',')) set.Columns.Add(c, typeof(int));
            foreach (string c in "bvisible,bsysflag,bfixed,bmergerow,bprint,bneedsum,bneedsubsum".Split(',')) set.Columns.Add(c, typeof(bool));
            set.Rows.Add("cls", "分类", "", 1, 80, 1, true, false, false, true, true, false, false);
            DataTable data = new DataTable();
            data.Columns.Add("cls");
            foreach (string v in new[] { "饮料", "零食", "零食" }) data.Rows.Add(v);

            CLGrid grid = new CLGrid();
            grid.MainView = new GridView();
            grid.CreateGridColumns(set);
            grid.DataSource = data;
            TALVITOR.Report.RenderTable table = grid.ToRenderTable(false);
            Assert.Equal(2, table[2, 0].SpanRowCount);
        }

        [Fact]
        public void CLButtonEdit_ModesSwitchEditorAndFormat()
        {
            CLButtonEdit ed = new CLButtonEdit();
            ed.AddComboItems("[1]正式|[2]临时");
            Assert.IsType<ComboBoxEdit>(ed.TextEditControl);
            ed.SelectComboItem("2");
            Assert.Equal("2", ed.GetKeyFromComboItem());
            Assert.Equal("临时", ed.GetNameFromComboItem());

            ed.AsTextEditType = TextEditTypeEnum.DateEdit;
            Assert.IsType<DateEdit>(ed.TextEditControl);

            ed.AsTextEditType = TextEditTypeEnum.TextEdit;
            ed.DataType = DataTypeEnum.Numeric;
            ed.FormatString = "0.00";
            ed.Text = "3.5";
            Assert.Equal("3.50", ed.Text);
        }

        // 数量输入: the sixteen keys fit the pad, a minus in the middle is refused as typing one
        // is, and the soft 确定 presses OK.
        [Fact]
        public void InputNumber_SoftKeys_TypeFilteredNumberAndPressOk()
        {
            using (frmInputNumber form = new frmInputNumber("数量", DataTypeEnum.Numeric))
            {
                CLButton[] keys = null;
                bool fit = false;
                Timer t = new Timer { Interval = 50 };
                t.Tick += delegate
                {
                    if (!form.Visible) return;
                    t.Dispose();
                    Control pad = form.Controls.Find("key", true)[0];
                    keys = pad.Controls.OfType<CLButton>().ToArray();
                    fit = keys.All(b => pad.ClientRectangle.Contains(b.Bounds));
                    foreach (string k in new[] { "1", "1", "0", "0", ".", "5", "-", "确定" })
                    {
                        keys.First(b => b.Text == k).PerformClick();
                    }
                    if (form.DialogResult == DialogResult.None) form.Close();
                };
                t.Start();
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Equal(1100.5m, form.InputValue);
                Assert.Equal(16, keys.Length);
                Assert.True(fit);
            }
        }

        // 软件注册 reads the machine code (WMI stand-in) and refuses a wrong key with its own
        // message, writing no licence file.
        [Fact]
        public void Register_WrongKey_RefusedWithoutLicenceFile()
        {
            string licence = Path.Combine(FileHelper.GetCurrentDirectory(), "license.teldedor");
            Assert.False(File.Exists(licence));
            string message = null;
            using (frmRegister form = new frmRegister(1))
            using (Timer t = new Timer { Interval = 100 })
            {
                form.Show();
                Application.DoEvents();
                form.Controls.Find("txtKey", true)[0].Text = "ABCDEFGHIJKLMNOP2";
                t.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box == null) return;
                    // Mono's message box keeps its text in this field.
                    message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                };
                t.Start();
                ((CLButton)form.Controls.Find("btnEnter", true)[0]).PerformClick();
            }
            Assert.Equal("错误的注册码！", message);
            Assert.False(File.Exists(licence));
        }
    }
}
