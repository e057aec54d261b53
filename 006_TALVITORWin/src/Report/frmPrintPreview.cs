using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace TALVITOR.Report
{
    /// <summary>
    /// 打印预览：翻页、缩放、纸张和方向、导出、打印。排版不需要打印机
    /// </summary>
    public class frmPrintPreview : Form
    {
        private CLPrintingSystem _ps;
        private int _pageIndex;
        private float _zoom = 1;

        private ToolStrip toolStrip1;
        private ToolStripButton btnPrint;
        private ToolStripComboBox cboPaper;
        private ToolStripButton btnLandscape;
        private ToolStripButton btnExport;
        private ToolStripButton btnPrev;
        private ToolStripLabel lblPage;
        private ToolStripButton btnNext;
        private ToolStripComboBox cboZoom;
        private ToolStripButton btnClose;
        private Panel pnlView;
        private PictureBox picPage;

        public frmPrintPreview(CLPrintingSystem ps)
        {
            _ps = ps;
            InitializeComponent();
            this.Text = "打印预览 - " + ps.DocumentName;
            cboPaper.Items.AddRange(CLPrintingSystem.PaperNames);
            cboPaper.SelectedItem = ps.PaperName;
            btnLandscape.Checked = ps.Landscape;
            btnExport.Enabled = ps.AllowExport;
            cboZoom.Items.AddRange(new object[] { "50%", "75%", "100%", "150%", "200%" });
            cboZoom.SelectedIndex = 2;
            cboPaper.SelectedIndexChanged += new EventHandler(PageSetting_Changed);
            btnLandscape.CheckedChanged += new EventHandler(PageSetting_Changed);
            cboZoom.SelectedIndexChanged += new EventHandler(cboZoom_SelectedIndexChanged);
            _ps.CreatePages();
            ShowPage(0);
        }

        private void ShowPage(int index)
        {
            int count = _ps.Pages.Count;
            _pageIndex = Math.Max(0, Math.Min(index, count - 1));
            lblPage.Text = string.Format("{0} / {1}", _pageIndex + 1, count);
            btnPrev.Enabled = _pageIndex > 0;
            btnNext.Enabled = _pageIndex < count - 1;
            Image old = picPage.Image;
            picPage.Image = count > 0 ? _ps.RenderPageImage(_pageIndex, _zoom) : null;
            if (old != null)
                old.Dispose();
            if (picPage.Image != null)
                picPage.Size = picPage.Image.Size;
            CenterPage();
        }

        private void CenterPage()
        {
            picPage.Left = Math.Max(10, (pnlView.ClientSize.Width - picPage.Width) / 2) + pnlView.AutoScrollPosition.X;
            picPage.Top = 10 + pnlView.AutoScrollPosition.Y;
        }

        private void PageSetting_Changed(object sender, EventArgs e)
        {
            _ps.PaperName = (string)cboPaper.SelectedItem;
            _ps.Landscape = btnLandscape.Checked;
            _ps.SavePageSettings();
            _ps.CreatePages();
            ShowPage(0);
        }

        private void cboZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            _zoom = float.Parse(cboZoom.Text.TrimEnd('%')) / 100F;
            ShowPage(_pageIndex);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                MessageBox.Show("没有安装打印机，无法打印。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (System.Windows.Forms.PrintDialog dlg = new System.Windows.Forms.PrintDialog())
            {
                dlg.UseEXDialog = true;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _ps.Print(dlg.PrinterSettings);
                }
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog sdlg = new SaveFileDialog();
            sdlg.FileName = _ps.DocumentName;
            sdlg.Filter = "文本文件|*.txt|图片文件|*.png";
            if (sdlg.ShowDialog(this) == DialogResult.OK)
            {
                _ps.Export(sdlg.FileName);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.PageDown)
                ShowPage(_pageIndex + 1);
            else if (e.KeyCode == Keys.PageUp)
                ShowPage(_pageIndex - 1);
            else if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && picPage.Image != null)
            {
                picPage.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.btnPrint = new ToolStripButton("打印");
            this.cboPaper = new ToolStripComboBox();
            this.btnLandscape = new ToolStripButton("横向");
            this.btnExport = new ToolStripButton("导出");
            this.btnPrev = new ToolStripButton("上一页");
            this.lblPage = new ToolStripLabel();
            this.btnNext = new ToolStripButton("下一页");
            this.cboZoom = new ToolStripComboBox();
            this.btnClose = new ToolStripButton("关闭");
            this.pnlView = new Panel();
            this.picPage = new PictureBox();
            this.toolStrip1.SuspendLayout();
            this.pnlView.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.cboPaper.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboPaper.AutoSize = false;
            this.cboPaper.Width = 70;
            this.btnLandscape.CheckOnClick = true;
            this.cboZoom.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboZoom.AutoSize = false;
            this.cboZoom.Width = 60;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.btnPrint, new ToolStripSeparator(), this.cboPaper, this.btnLandscape, this.btnExport, new ToolStripSeparator(),
                this.btnPrev, this.lblPage, this.btnNext, new ToolStripSeparator(), this.cboZoom, new ToolStripSeparator(), this.btnClose });
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            this.btnPrev.Click += delegate { ShowPage(_pageIndex - 1); };
            this.btnNext.Click += delegate { ShowPage(_pageIndex + 1); };
            this.btnClose.Click += delegate { this.Close(); };
            // 
            // pnlView
            // 
            this.pnlView.AutoScroll = true;
            this.pnlView.BackColor = Color.DimGray;
            this.pnlView.Dock = DockStyle.Fill;
            this.pnlView.Controls.Add(this.picPage);
            this.pnlView.Resize += delegate { CenterPage(); };
            // 
            // frmPrintPreview
            // 
            this.StartPosition = FormStartPosition.Manual;
            this.Bounds = Screen.PrimaryScreen.WorkingArea;
            this.Controls.Add(this.pnlView);
            this.Controls.Add(this.toolStrip1);
            this.KeyPreview = true;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlView.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
