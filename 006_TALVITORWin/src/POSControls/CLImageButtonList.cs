/*
 * Lays out CLImageButton tiles in a grid on a DevExpress panel and lets the user resize them from
 * a context menu. Sizes come from a ladder of widths and heights that are paired by index, or are
 * worked out so that a chosen count of tiles fills the panel. ZoomSize stores the new imageSize
 * and then either rebuilds the grid through InitInvButtons or moves the existing buttons through
 * RedrawImageList, and raises AfterZoom after that. Placement shares cols, rows, margin, space and
 * leftmargin, so AutoFitRowColSize has to set them before buttons are laid out. Only buttons made
 * by InitInvButtons report clicks through ButtonClicked.
 */
namespace TALVITOR.Win.POSControls
{
    using DevExpress.XtraEditors;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class CLImageButtonList : PanelControl
    {
        /// <summary>
        /// Holds the buttons in the order they were created. Layout reads the item before each one
        /// to place it, so this order is the grid order.
        /// </summary>
        private CLImageButtonCollection alList;
        /// <summary>
        /// Backing delegate for ButtonClicked, invoked from invButton_Click.
        /// </summary>
        private ButtonClickedHandler bh;
        /// <summary>
        /// Backing delegate for AfterZoom, invoked at the end of ZoomSize.
        /// </summary>
        private EventHandler bi;
        private ContextMenuStrip cm;
        private IContainer components;
        /// <summary>
        /// Column and row counts start at -1 until AutoFitRowColSize, ZoomByCount or the Cols and
        /// Rows setters assign them.
        /// </summary>
        private int cols;
        /// <summary>
        /// Size given to every button on the next layout pass.
        /// </summary>
        private System.Drawing.Size imageSize;
        /// <summary>
        /// When true, ZoomSize throws away and recreates the buttons instead of only moving them.
        /// </summary>
        private bool initButtonsAfterZoom;
        private bool _imgButtonAllowFocus;
        /// <summary>
        /// Horizontal offset that centres the grid. AutoFitRowColSize computes it and clamps it at
        /// zero.
        /// </summary>
        private int leftmargin;
        /// <summary>
        /// Ladder of heights paired by index with lstWidth. Zoom steps read both lists at the same
        /// index.
        /// </summary>
        private List<int> lstHeight;
        private List<int> lstWidth;
        private ToolStripMenuItem m_ZoomFit;
        private ToolStripMenuItem m_ZoomFourPage;
        private ToolStripMenuItem m_ZoomIn;
        private ToolStripMenuItem m_ZoomMin;
        private ToolStripMenuItem m_ZoomOut;
        private ToolStripMenuItem m_ZoomTwoPage;
        private int margin;
        private int rows;
        private int space;
        private bool showImageNameOnLabelNumber;
        private ToolStripSeparator toolStripSeparator1;

        public event ButtonClickedHandler ButtonClicked
        {
            add
            {
                this.bh += value;
            }
            remove
            {
                this.bh -= value;
            }
        }

        public event EventHandler AfterZoom
        {
            add
            {
                this.bi += value;
            }
            remove
            {
                this.bi -= value;
            }
        }

        public CLImageButtonList()
        {
            this.cols = -1;
            this.rows = -1;
            this.margin = 5;
            this.space = 5;
            this.leftmargin = 0;
            this.initButtonsAfterZoom = false;
            this._imgButtonAllowFocus = false;
            this.showImageNameOnLabelNumber = false;
            this.alList = new CLImageButtonCollection();
            this.lstWidth = new List<int>();
            this.lstHeight = new List<int>();
            // imageSize starts equal to ladder step 0, which is why m_ZoomMin, the item that picks
            // step 0, starts out checked.
            this.imageSize = new System.Drawing.Size(0x6d, 0x5f);
            this.InitializeComponent();
            this.m_ZoomMin.Checked = true;
            this.lstWidth.AddRange(new int[] { 0x6d, 110, 150, 200, 0x20c });
            this.lstHeight.AddRange(new int[] { 0x5f, 0x7a, 0x96, 0xa0, 0xca, 200 });
            this.VerticalScroll.Visible = false;
        }

        /// <summary>
        /// Places the new button to the right of the last child control, or at the start of a new
        /// row when the count is a multiple of cols. It copies that control's size so new buttons
        /// match the current zoom. Position is read from Controls, so the panel's children and
        /// Items have to stay in step. With cols at -1, count % -1 is 0, so each button starts its
        /// own row. ButtonClicked is not wired here; InitInvButtons adds that.
        /// </summary>
        public CLImageButton AddButton(string invCode, string invName, string imageFileName, decimal num, decimal price, decimal disrate, bool discount)
        {
            int count = this.alList.Count;
            int top = this.margin;
            int left = this.leftmargin + this.margin;
            bool newRow = (count % this.cols) == 0;
            System.Drawing.Size imageSize = this.imageSize;
            if (count > 0)
            {
                Control ctrl = this.Controls[count - 1];
                if (ctrl != null)
                {
                    if (newRow)
                    {
                        top += (ctrl.Top + ctrl.Height) + this.space;
                        // A new row subtracts the horizontal scroll offset, so its first tile
                        // lines up with the first column while the panel is scrolled.
                        left -= this.HorizontalScroll.Value;
                    }
                    else
                    {
                        top = ctrl.Top;
                        left = (ctrl.Left + ctrl.Width) + this.space;
                    }
                    imageSize = ctrl.Size;
                }
            }
            CLImageButton button = new CLImageButton(invCode, invName, imageFileName, num, price, disrate, discount);
            this.Controls.Add(button);
            button.Location = new System.Drawing.Point(left, top);
            button.Size = imageSize;
            button.MouseClick += new MouseEventHandler(this.newImage_MouseClick);
            button.DoubleClick += new EventHandler(this.newImage_DoubleClick);
            button.MouseEnter += new EventHandler(this.newImage_MouseEnter);
            button.MouseLeave += new EventHandler(this.newImage_MouseLeave);
            this.alList.Add(button);
            return button;
        }

        /// <summary>
        /// n tiles need only n-1 gaps, which is why space is added to the numerator. Example: Width
        /// 600, margin 5, space 5 and image width 109 give cols = (600 - 10 + 5) / 114 = 5. The
        /// grid spans 5*114 - 5 + 10 = 575, so leftmargin = (600 - 575) / 2 = 12. With false, the
        /// current cols is kept and only the centring is worked out again.
        /// </summary>
        public void AutoFitRowColSize(bool reCalcRowColCount)
        {
            if (reCalcRowColCount)
            {
                this.cols = ((base.Width - (2 * this.margin)) + this.space) / (this.imageSize.Width + this.space);
                this.rows = ((base.Height - (2 * this.margin)) + this.space) / (this.imageSize.Height + this.space);
            }
            this.leftmargin = (base.Width - (((this.cols * (this.imageSize.Width + this.space)) - this.space) + (2 * this.margin))) / 2;
            if (this.leftmargin <= 0)
            {
                this.leftmargin = 0;
            }
        }

        /// <summary>
        /// Takes every child off the panel before disposing the tracked buttons, then empties
        /// Items. After this, AddButton starts again at the top-left.
        /// </summary>
        public void Clear()
        {
            this.Controls.Clear();
            for (int i = 0; i < this.alList.Count; i++)
            {
                this.alList[i].Dispose();
            }
            this.alList.Clear();
        }

        /// <summary>
        /// Chooses the action by the clicked item's Name. The m_ZoomFourPage entry asks for a
        /// six-tile layout. An exception from zooming is shown in a message box and does not
        /// propagate.
        /// </summary>
        private void cm_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                this.cm.Hide();
                switch (e.ClickedItem.Name)
                {
                    case "m_ZoomMin":
                        this.ZoomSize(new System.Drawing.Size(this.lstWidth[0], this.lstHeight[0]), true);
                        break;

                    case "m_ZoomOut":
                        this.ZoomOut();
                        break;

                    case "m_ZoomIn":
                        this.ZoomIn();
                        break;

                    case "m_ZoomFit":
                        this.ZoomByCount(1);
                        break;

                    case "m_ZoomTwoPage":
                        this.ZoomByCount(2);
                        break;

                    case "m_ZoomFourPage":
                        this.ZoomByCount(6);
                        break;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "商品浏览");
            }
        }

        private void Image_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Chooses the largest ladder step whose height fits in panelHeight. Returns true only when
        /// imageSize actually changed; it does not redraw. If even the smallest height is too tall,
        /// the first step is used; if every height fits, the last.
        /// </summary>
        public bool FitImageSizeToPanelHeight(int panelHeight)
        {
            int index = -1;
            for (int i = 0; i < this.lstHeight.Count; i++)
            {
                // Example: with panelHeight 150, the first height above it is 160 at index 3, so
                // index 2 is chosen, giving 150 by 150.
                if (this.lstHeight[i] > panelHeight)
                {
                    if (i <= 0)
                    {
                        index = 0;
                        break;
                    }
                    index = i - 1;
                    break;
                }
            }
            if (index == -1)
            {
                // Uses the last index that exists in both lists, so lstWidth[index] stays in
                // range.
                index = Math.Min(this.lstHeight.Count, this.lstWidth.Count) - 1;
            }
            if (this.imageSize.Height != this.lstHeight[index])
            {
                this.imageSize = new System.Drawing.Size(this.lstWidth[index], this.lstHeight[index]);
                return true;
            }
            return false;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.cm = new ContextMenuStrip(this.components);
            this.m_ZoomMin = new ToolStripMenuItem();
            this.m_ZoomFit = new ToolStripMenuItem();
            this.m_ZoomTwoPage = new ToolStripMenuItem();
            this.m_ZoomFourPage = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.m_ZoomOut = new ToolStripMenuItem();
            this.m_ZoomIn = new ToolStripMenuItem();
            this.cm.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            base.SuspendLayout();
            ToolStripItemCollection items = this.cm.Items;
            ToolStripItem[] toolStripItems = new ToolStripItem[] { this.m_ZoomMin, this.m_ZoomFit, this.m_ZoomTwoPage, this.m_ZoomFourPage, this.toolStripSeparator1, this.m_ZoomOut, this.m_ZoomIn };
            items.AddRange(toolStripItems);
            this.cm.Name = "cm";
            this.cm.Size = new System.Drawing.Size(0x7d, 0x8e);
            this.cm.ItemClicked += new ToolStripItemClickedEventHandler(this.cm_ItemClicked);
            this.m_ZoomMin.Name = "m_ZoomMin";
            this.m_ZoomMin.Size = new System.Drawing.Size(0x7c, 0x16);
            this.m_ZoomMin.Text = "普通模式";
            this.m_ZoomFit.Name = "m_ZoomFit";
            this.m_ZoomFit.Size = new System.Drawing.Size(0x7c, 0x16);
            this.m_ZoomFit.Text = "单个模式";
            this.m_ZoomTwoPage.Name = "m_ZoomTwoPage";
            this.m_ZoomTwoPage.Size = new System.Drawing.Size(0x7c, 0x16);
            this.m_ZoomTwoPage.Text = "两个模式";
            this.m_ZoomFourPage.Name = "m_ZoomFourPage";
            this.m_ZoomFourPage.Size = new System.Drawing.Size(0x7c, 0x16);
            this.m_ZoomFourPage.Text = "六个模式";
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(0x79, 6);
            this.m_ZoomOut.Name = "m_ZoomOut";
            this.m_ZoomOut.Size = new System.Drawing.Size(0x7c, 0x16);
            this.m_ZoomOut.Text = "放大";
            this.m_ZoomIn.Name = "m_ZoomIn";
            this.m_ZoomIn.Size = new System.Drawing.Size(0x7c, 0x16);
            this.m_ZoomIn.Text = "缩小";
            base.ContextMenuStrip = this.cm;
            this.cm.ResumeLayout(false);
            ((ISupportInitialize)this).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Rebuilds the grid from scratch. It clears the panel, sets up the layout again, and then
        /// creates rows * cols blank buttons named inv_&lt;row&gt;_&lt;col&gt;, each of which
        /// raises ButtonClicked when clicked. If rows or cols is zero or negative, no buttons are
        /// made.
        /// </summary>
        public void InitInvButtons(bool reCalcRowCol)
        {
            this.Clear();
            this.AutoFitRowColSize(reCalcRowCol);
            for (int i = 0; i < this.rows; i++)
            {
                for (int j = 0; j < this.cols; j++)
                {
                    CLImageButton button = this.AddButton(string.Empty, string.Empty, string.Empty, 0M, 0M, 0M, false);
                    button.LookAndFeel.SkinName = "The Asphalt World";
                    // Turning off the default look and feel lets the skin named above apply to
                    // this button.
                    button.LookAndFeel.UseDefaultLookAndFeel = false;
                    button.Name = "inv_" + i.ToString() + "_" + j.ToString();
                    button.AllowFocus = this._imgButtonAllowFocus;
                    button.Click += new EventHandler(this.invButton_Click);
                }
            }
        }

        /// <summary>
        /// Passes this list as the sender and the clicked button as the argument. The argument is
        /// null if the sender is not a CLImageButton.
        /// </summary>
        private void invButton_Click(object sender, EventArgs e)
        {
            if (this.bh != null)
            {
                this.bh(this, new ButtonClickedEventArgs(sender as CLImageButton));
            }
        }

        public CLImageButtonCollection Items
        {
            get
            {
                return this.alList;
            }
        }

        private void newImage_DoubleClick(object sender, EventArgs e)
        {
        }

        private void newImage_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void newImage_MouseEnter(object sender, EventArgs e)
        {
        }

        private void newImage_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves the existing buttons in Items order without recreating them. Each button is placed
        /// from the one before it, which this pass has already moved, so the order of the loop
        /// matters. Scroll offsets are subtracted so positions stay right while the panel is
        /// scrolled. It uses the current cols and does not work it out again.
        /// </summary>
        public void RedrawImageList()
        {
            int top = this.margin - this.VerticalScroll.Value;
            int left = (this.leftmargin + this.margin) - this.HorizontalScroll.Value;
            int count = this.alList.Count;
            for (int i = 0; i < count; i++)
            {
                CLImageButton button = this.alList[i];
                if (i > 0)
                {
                    CLImageButton button2 = this.alList[i - 1];
                    if ((i % this.cols) == 0)
                    {
                        top = (button2.Top + button2.Height) + this.space;
                        left = (this.leftmargin + this.margin) - this.HorizontalScroll.Value;
                    }
                    else
                    {
                        top = button2.Top;
                        left = (button2.Left + button2.Width) + this.space;
                    }
                }
                button.Top = top;
                button.Left = left;
                button.Size = this.imageSize;
            }
        }

        /// <summary>
        /// Sizes tiles so that showCount of them fill the panel while keeping the aspect ratio of
        /// ladder step 0. A value of 0 returns to step 0; 1, 2, 4 and 6 set rows and cols; any
        /// other value keeps the current grid. Example: panel 600x400, margin 5, space 5, showCount
        /// 2 (one row, two columns). The ratios are 590/218 ≈ 2.71 and 390/95 ≈ 4.11, so width is
        /// the limit: edge = (590 + 5) / 2 - 5 = 292, height = 292 * 95 / 109 = 254. Passing false
        /// keeps these rows and cols.
        /// </summary>
        public void ZoomByCount(int showCount)
        {
            System.Drawing.Size imgSize;
            switch (showCount)
            {
                case 0:
                    this.ZoomSize(new System.Drawing.Size(this.lstWidth[0], this.lstHeight[0]), true);
                    return;

                case 1:
                    this.rows = 1;
                    this.cols = 1;
                    break;

                case 2:
                    this.rows = 1;
                    this.cols = 2;
                    break;

                case 4:
                    this.rows = 2;
                    this.cols = 2;
                    break;

                case 6:
                    this.rows = 2;
                    this.cols = 3;
                    break;
            }
            int availWidth = base.Width - (2 * this.margin);
            int availHeight = base.Height - (2 * this.margin);
            float widthRatio = availWidth / ((float)(this.cols * this.lstWidth[0]));
            float heightRatio = availHeight / ((float)(this.rows * this.lstHeight[0]));
            int edge = 0;
            if (widthRatio <= heightRatio)
            {
                edge = (availWidth + this.space) / this.cols;
                edge -= this.space;
                imgSize = new System.Drawing.Size(edge, (edge * this.lstHeight[0]) / this.lstWidth[0]);
            }
            else
            {
                edge = (availHeight + this.space) / this.rows;
                edge -= this.space;
                imgSize = new System.Drawing.Size((edge * this.lstWidth[0]) / this.lstHeight[0], edge);
            }
            this.ZoomSize(imgSize, false);
        }

        /// <summary>
        /// Steps down to the largest ladder width below the current width; for example 150 becomes
        /// 110, with height 122. A width between steps also snaps down, so 292 becomes 200. Nothing
        /// happens at or below the first width.
        /// </summary>
        public void ZoomIn()
        {
            int width = this.imageSize.Width;
            if (this.lstWidth[0] < width)
            {
                int index = 0;
                for (int i = this.lstWidth.Count - 1; i >= 0; i--)
                {
                    if (this.lstWidth[i] < width)
                    {
                        index = i;
                        break;
                    }
                }
                this.ZoomSize(new System.Drawing.Size(this.lstWidth[index], this.lstHeight[index]), true);
            }
        }

        /// <summary>
        /// Steps up to the smallest ladder width above the current width; for example 150 becomes
        /// 200, with height 160. Nothing happens once the width has reached the last step.
        /// </summary>
        public void ZoomOut()
        {
            int width = this.imageSize.Width;
            if (this.lstWidth[this.lstWidth.Count - 1] > width)
            {
                int index = 0;
                for (int i = 0; i < this.lstWidth.Count; i++)
                {
                    if (this.lstWidth[i] > width)
                    {
                        index = i;
                        break;
                    }
                }
                this.ZoomSize(new System.Drawing.Size(this.lstWidth[index], this.lstHeight[index]), true);
            }
        }

        /// <summary>
        /// Every zoom path ends here. It stores size, then either rebuilds the buttons, working out
        /// rows and cols again if reCalcRowCol is set, or only moves the existing ones, and finally
        /// raises AfterZoom. On the redraw path reCalcRowCol is ignored, so cols keeps its earlier
        /// value.
        /// </summary>
        public void ZoomSize(System.Drawing.Size size, bool reCalcRowCol)
        {
            this.imageSize = size;
            if (this.initButtonsAfterZoom)
            {
                this.InitInvButtons(reCalcRowCol);
            }
            else
            {
                this.RedrawImageList();
            }
            if (this.bi != null)
            {
                this.bi(this, new EventArgs());
            }
        }

        private void VoucherPanel_Scroll(object sender, XtraScrollEventArgs e)
        {
            base.Refresh();
        }

        /// <summary>
        /// Changing margin or space does not redo the layout. The new value takes effect on the
        /// next AutoFitRowColSize, AddButton or RedrawImageList call.
        /// </summary>
        [DefaultValue(5)]
        public int ButtonMargin
        {
            get
            {
                return this.margin;
            }
            set
            {
                this.margin = value;
            }
        }

        [DefaultValue(5)]
        public int ButtonSpace
        {
            get
            {
                return this.space;
            }
            set
            {
                this.space = value;
            }
        }

        /// <summary>
        /// Only stores the size. Unlike ZoomSize, it neither redraws nor raises AfterZoom.
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Size ImageSize
        {
            get
            {
                return this.imageSize;
            }
            set
            {
                this.imageSize = value;
            }
        }

        [DefaultValue(false)]
        public bool InitButtonsAfterZoom
        {
            get
            {
                return this.initButtonsAfterZoom;
            }
            set
            {
                this.initButtonsAfterZoom = value;
            }
        }

        [DefaultValue(false)]
        public bool ImgButtonAllowFocus
        {
            get
            {
                return this._imgButtonAllowFocus;
            }
            set
            {
                this._imgButtonAllowFocus = value;
            }
        }

        /// <summary>
        /// Setting Cols or Rows changes no layout by itself. AddButton, RedrawImageList and
        /// InitInvButtons read the new value.
        /// </summary>
        [DefaultValue(-1)]
        public int Cols
        {
            get
            {
                return this.cols;
            }
            set
            {
                this.cols = value;
            }
        }

        /// <summary>
        /// Pushes the flag to the existing items only when the value changes. Buttons added later
        /// are not updated here.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowImageNameOnLableNumber
        {
            get
            {
                return this.showImageNameOnLabelNumber;
            }
            set
            {
                if (this.showImageNameOnLabelNumber != value)
                {
                    this.showImageNameOnLabelNumber = value;
                    for (int i = 0; i < this.Items.Count; i++)
                    {
                        this.Items[i].ShowImageName = this.showImageNameOnLabelNumber;
                    }
                }
            }
        }

        [DefaultValue(-1)]
        public int Rows
        {
            get
            {
                return this.rows;
            }
            set
            {
                this.rows = value;
            }
        }
    }
}
