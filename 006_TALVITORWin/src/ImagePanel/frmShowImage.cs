/*
 * Shows the images held in a CLImageListPanel's Items, either one at a time in pic00 or as a grid
 * of up to two rows by three columns of picture boxes. The constructor loads the chosen
 * CLImagePanel. Toolbar handlers then page, zoom, switch the grid shape or return to native size,
 * and each path ends in one of the FitSize overloads or in direct sizing of pic00. The handlers
 * share _curpic, curIndex, _rows and _cols: curIndex is the Items index shown in the first cell,
 * and _rows/_cols choose between single and grid layout. Grid cells are found by their names,
 * picNS, where N is the row digit and S the column digit.
 */
using System ;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace TALVITOR.Win.ImagePanel
{
    public class frmShowImage : TALVITOR.Win.Forms.CLForm
    {
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Source of every displayed image; its Items indices drive paging and the count shown in
        /// the title.
        /// </summary>
        CLImageListPanel _container;
        /// <summary>
        /// Image shown in single layout; its Image.Size is the starting point for fitting and for
        /// native-size display.
        /// </summary>
        CLImagePanel _curpic;
        /// <summary>
        /// Items index of the image in the first grid cell; the grid overload of FitSize may move
        /// it back so the last page is full.
        /// </summary>
        int curIndex;
        /// <summary>
        /// Single-image view and also the first grid cell; the zoom buttons resize it.
        /// </summary>
        System.Windows.Forms.PictureBox pic00;
        System.Windows.Forms.Panel panel1;
        System.Windows.Forms.Panel panel2;
        System.Windows.Forms.ToolStrip toolStrip1;
        System.Windows.Forms.ToolStripButton tbbMovePre;
        System.Windows.Forms.ToolStripButton tbbMoveNext;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        System.Windows.Forms.ToolStripButton tbbFitSize;
        System.Windows.Forms.ToolStripButton tbbFactSize;
        System.Windows.Forms.ToolStripButton tbbZoomOut;
        System.Windows.Forms.ToolStripButton tbbZoomIn;
        System.Windows.Forms.ToolStripButton tbbExit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private PictureBox pic12;
        private PictureBox pic11;
        private PictureBox pic10;
        private PictureBox pic02;
        private PictureBox pic01;
        /// <summary>
        /// Current grid shape. 1 by 1 means single-image layout, and SetRowCol is the only method
        /// that changes these.
        /// </summary>
        int _rows = 1;
        int _cols = 1;

        public frmShowImage(CLImageListPanel container, CLImagePanel curpic)
        {
            // Controls must exist before LoadImage, which sizes pic00 against panel1.
            InitializeComponent();
            _container = container;
            // The wheel is hooked on the form, so pnlRight_MouseWheel has to check that the
            // pointer is over panel1.
            this.MouseWheel += new MouseEventHandler(pnlRight_MouseWheel);
            LoadImage(curpic);
        }

        /// <summary>
        /// Refits on every form resize, including the maximize done by SetRowCol.
        /// </summary>
        private void frmShowOrderImage_Resize(object sender, EventArgs e)
        {
            FitSize();
        }

        #region 图片管理

        /// <summary>
        /// Makes curpic current: shows it in pic00, fits it, looks up its Items index and writes
        /// the position into the title (index 2 of 7 items gives 第3张/共7张).
        /// </summary>
        private void LoadImage(CLImagePanel curpic)
        {
            _curpic = curpic;

            pic00.Image = curpic.Image;
            FitSize();

            curIndex = _container.Items.IndexOf(curpic);

            this.Text = "图片浏览(第" + (curIndex + 1).ToString() + "张/共" + _container.Items.Count.ToString() + "张)";

            // The FitSize call above ran before curIndex was updated, so in grid layout the grid
            // is laid out again from the new index.
            if (_rows > 1 || _cols > 1)
            {
                FitSize();
            }
        }

        /// <summary>
        /// 按面板大小调整图片大小
        /// </summary>
        private void FitSize()
        {
            if (_rows > 1 || _cols > 1)
            {
                FitSize(_rows, _cols,false);
                return;
            }

            // Single layout: the image is shrunk proportionally to fit panel1, or shown at native
            // size and centered when it already fits.
            Size size = _curpic.Image.Size;

            //长或宽超过面板大小尺寸时，先按比例缩放到适合面板的大小，再将长宽超过面板大小尺寸的设置为面板大小
            if (panel1.Width > 0 && panel1.Height > 0)
            {
                if (size.Width > panel1.Width || size.Height > panel1.Height)
                {
                    // The ratios use integer division, and the branch picks which side to pin to
                    // the panel; the check below corrects an overshoot. Example: a 900x700 image
                    // in an 800x600 panel gives ratios 1 and 1, so the width is pinned (800x622);
                    // 622 exceeds 600, so the size becomes 771x600.
                    if (size.Width / panel1.Width < size.Height / panel1.Height)
                    {
                        size = new Size(size.Width * panel1.Height / size.Height, panel1.Height);
                    }
                    else
                    {
                        size = new Size(panel1.Width, size.Height * panel1.Width / size.Width);
                    }

                    if (size.Width > panel1.Width)
                    {
                        size = new Size(panel1.Width, size.Height * panel1.Width / size.Width);
                    }
                    else if (size.Height > panel1.Height)
                    {
                        size = new Size(size.Width * panel1.Height / size.Height, panel1.Height);
                    }

                    pic00.Size = size;
                    pic00.SizeMode = PictureBoxSizeMode.StretchImage;
                }
                else
                {
                    pic00.Size = size;
                    pic00.SizeMode = PictureBoxSizeMode.CenterImage;
                }
            }
            else
            {
                pic00.Size = size;
                pic00.SizeMode = PictureBoxSizeMode.CenterImage;
            }

            //居中
            pic00.Left = (panel1.Width - size.Width) / 2;
            pic00.Top = (panel1.Height - size.Height) / 2;
        }

        /// <summary>
        /// Set while the grid overload runs, so a nested call made during layout returns at once
        /// instead of laying out the grid again.
        /// </summary>
        bool doing = false;
        /// <summary>
        /// 按面板大小调整图片大小
        /// </summary>
        public void FitSize(int rows, int cols, bool sizeToFirstPicture)
        {
            if (doing)
            {
                return;
            }
            doing = true;
            try
            {
                // Cell size is the panel's share minus 5 px gaps. For an 855x460 panel and a 2x3
                // grid, the width is 285-25=260 and the height is 230-20=210.
                int pwidth = panel1.Width / cols - 5 * (cols + 2);
                int pheight = panel1.Height / rows - 5 * (rows + 2);

                // With sizeToFirstPicture, the zoomed size of pic00 is applied to every cell;
                // otherwise the current image is fitted to one cell the same way as in the
                // single-layout overload.
                Size size = sizeToFirstPicture ? pic00.Size : _curpic.Image.Size;

                if (!sizeToFirstPicture)
                {
                    //长或宽超过面板大小尺寸时，先按比例缩放到适合面板的大小，再将长宽超过面板大小尺寸的设置为面板大小
                    if (size.Width > pwidth || size.Height > pheight)
                    {
                        if (size.Width / pwidth < size.Height / pheight)
                        {
                            size = new Size(size.Width * pheight / size.Height, pheight);
                        }
                        else
                        {
                            size = new Size(pwidth, size.Height * pwidth / size.Width);
                        }

                        if (size.Width > pwidth)
                        {
                            size = new Size(pwidth, size.Height * pwidth / size.Width);
                        }
                        else if (size.Height > pheight)
                        {
                            size = new Size(size.Width * pheight / size.Height, pheight);
                        }
                    }
                }

                // Moves curIndex back so the grid is filled up to the last item. For example, 7
                // items, a 2x3 grid and curIndex 4 give 4+6>7, so curIndex becomes 1. Having fewer
                // items than cells clamps it to 0.
                if (curIndex + rows * cols > _container.Items.Count)
                {
                    curIndex = _container.Items.Count - rows * cols;
                    if (curIndex < 0)
                    {
                        curIndex = 0;
                    }
                }


                int n, s, ns;
                string sn;

                //显示等效
                foreach (Control ctrl in panel1.Controls)
                {
                    // Only visible boxes are laid out, so SetRowCol must set visibility first. A
                    // box whose item lies past the end is cleared and hidden.
                    if (ctrl is PictureBox && ctrl.Visible)
                    {
                        ctrl.Size = size;
                        ((PictureBox)ctrl).SizeMode = PictureBoxSizeMode.StretchImage;

                        sn = ctrl.Name.Substring(3);
                        if (sn.Length == 2)
                        {
                            n = int.Parse(sn[0].ToString());
                            s = int.Parse(sn[1].ToString());

                            // Row-major slot: in a 2x3 grid, pic12 gives 1*3+2=5 and shows item
                            // curIndex+5.
                            ns = n * cols + s;
                            if (curIndex + ns < _container.Items.Count)
                            {
                                ((PictureBox)ctrl).Image = _container.Items[curIndex + ns].Image;
                            }
                            else
                            {
                                ((PictureBox)ctrl).Image = null;
                                ctrl.Visible = false;
                            }

                            //错落一下布局
                            ctrl.Top = 5 + (size.Height + 5) * n;
                            // Cells sit 5 px apart. With 260x210 cells, pic12 gets a top of 220
                            // (set just above) and a left of 535.
                            ctrl.Left = 5 + (size.Width + 5) * s;
                        }
                    }
                }


                // Second pass over all six boxes. A box that received an image is shown only if it
                // lies inside the current rows and columns; a box left without an image stays
                // hidden.
                for (n = 0; n < 2; n++)
                {
                    for (s = 0; s < 3; s++)
                    {
                        Control ctrl = panel1.Controls["pic" + n.ToString() + s.ToString()];
                        if (ctrl != null && ((PictureBox)ctrl).Image != null)
                        {
                            ctrl.Visible = (n < rows && s < cols);
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Cleared even when layout throws, so later resizes can lay the grid out again.
                doing = false;
            }
        }

        /// <summary>
        /// Steps back one page of rows*cols items and stops at the first item; for example,
        /// curIndex 3 in a 2x2 grid goes to 0.
        /// </summary>
        private void tbbMovePre_Click(object sender, EventArgs e)
        {
            int idx = curIndex;
            idx = idx - _rows * _cols;
            if (idx < 0)
            {
                idx = 0;
            }

            if (idx >= 0)
            {
                LoadImage((CLImagePanel)_container.Items[idx]);
            }
        }

        /// <summary>
        /// Steps forward one page, loading only when the new index is below the container's child
        /// control count.
        /// </summary>
        private void tbbMoveNext_Click(object sender, EventArgs e)
        {
            int idx = curIndex;
            idx = idx + _rows * _cols;

            if (idx < _container.Controls.Count)
            {
                LoadImage((CLImagePanel)_container.Items[idx]);
            }
        }

        private void tbbFitSize_Click(object sender, EventArgs e)
        {
            FitSize();
        }

        /// <summary>
        /// Returns to single layout, then replaces the fitted size with the image's native size.
        /// When the image is larger than panel1, it is pinned at 0,0 so AutoScroll can reach all of
        /// it.
        /// </summary>
        private void tbbFactSize_Click(object sender, EventArgs e)
        {
            SetRowCol(1, 1);

            pic00.Size = _curpic.Image.Size;
            pic00.SizeMode = PictureBoxSizeMode.CenterImage;
            pic00.Left = (panel1.Width - pic00.Size.Width) < 0 ? 0 : (panel1.Width - pic00.Size.Width) / 2;
            pic00.Top = (panel1.Height - pic00.Size.Height) < 0 ? 0 : (panel1.Height - pic00.Size.Height) / 2;
        }

        /// <summary>
        /// Grows pic00 by 10% per click (276x203 becomes 303x223) and refuses widths beyond 20
        /// times the image width. In grid layout, the new size is pushed to every cell.
        /// </summary>
        private void tbbZoomOut_Click(object sender, EventArgs e)
        {
            Size size;

            Size oldsize = pic00.Size;
            size = new Size(oldsize.Width * 11 / 10, pic00.Size.Height * 11 / 10);

            if (size.Width > pic00.Image.Size.Width * 20)
            {
                return;
            }
            pic00.Size = size;

            if (_rows <= 1 && _cols <= 1)
            {
                pic00.SizeMode = PictureBoxSizeMode.StretchImage;
                pic00.Left = (panel1.Width - pic00.Size.Width) < 0 ? 0 : (panel1.Width - pic00.Size.Width) / 2;
                pic00.Top = (panel1.Height - pic00.Size.Height) < 0 ? 0 : (panel1.Height - pic00.Size.Height) / 2;

                // Scrolls panel1 so the enlarged image is brought into view.
                panel1.ScrollControlIntoView(pic00);
            }
            else
            {
                FitSize(_rows, _cols, true);
            }
        }

        /// <summary>
        /// Shrinks pic00 by 10% per click (303x223 becomes 272x200) and refuses results narrower
        /// than 30 px.
        /// </summary>
        private void tbbZoomIn_Click(object sender, EventArgs e)
        {
            Size size;

            Size oldsize = pic00.Size;
            size = new Size(oldsize.Width * 9 / 10, pic00.Size.Height * 9 / 10);

            if (size.Width < 30)
            {
                return;
            }
            pic00.Size = size;

            if (_rows <= 1 && _cols <= 1)
            {
                pic00.SizeMode = PictureBoxSizeMode.StretchImage;
                pic00.Left = (panel1.Width - pic00.Size.Width) < 0 ? 0 : (panel1.Width - pic00.Size.Width) / 2;
                pic00.Top = (panel1.Height - pic00.Size.Height) < 0 ? 0 : (panel1.Height - pic00.Size.Height) / 2;
            }
            else
            {
                FitSize(_rows, _cols, true);
            }
        }

        private void tbbExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Stores the shape, maximizes the form for a grid, shows exactly the boxes inside rows by
        /// cols, then refits.
        /// </summary>
        private void SetRowCol(int rows, int cols)
        {
            _rows = rows;
            _cols = cols;

            if (rows > 1 || cols > 1)
            {
                // Maximizing raises Resize, which refits before the visibility below is updated;
                // the final FitSize call repeats the layout with the right boxes visible.
                if (this.WindowState == FormWindowState.Normal)
                {
                    this.WindowState = FormWindowState.Maximized;
                }
            }

            // The loops cover pic00 to pic12, so 2x3 is the largest grid these boxes support.
            for (int n = 0; n < 2; n++)
            {
                for (int s = 0; s < 3; s++)
                {
                    Control ctrl = panel1.Controls["pic" + n.ToString() + s.ToString()];
                    if (ctrl != null)
                    {
                        ctrl.Visible = (n < rows && s < cols);
                    }
                }
            }

            FitSize();
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            SetRowCol(1, 1);
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            SetRowCol(1, 2);
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SetRowCol(1, 3);
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            SetRowCol(2, 2);
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            SetRowCol(2, 3);
        }

        /// <summary>
        /// Double-clicking a grid cell makes that cell's item current and shows it in pic00; every
        /// double-click then returns to single layout.
        /// </summary>
        private void pic_DoubleClick(object sender, EventArgs e)
        {
            PictureBox pic = sender as PictureBox;
            if (pic.Handle != pic00.Handle)
            {
                string sn = pic.Name.Substring(3);

                int n, s, ns;
                n = int.Parse(sn[0].ToString());
                s = int.Parse(sn[1].ToString());

                // Same row-major index as in FitSize; for example, pic11 in a 2x2 grid is 1*2+1=3
                // items past curIndex.
                ns = n * _cols + s;
                curIndex = curIndex + ns;
                _curpic = (CLImagePanel)_container.Items[curIndex];
                this.Text = "图片浏览(第" + (curIndex + 1).ToString() + "张/共" + _container.Items.Count.ToString() + "张)";

                pic00.Image = pic.Image;
            }

            SetRowCol(1, 1);

        }
        #endregion

        /// <summary>
        /// True between a press and a release on pic00; MouseMove pans only while it is set.
        /// </summary>
        bool mouseDown = false;
        int preX, preY;
        /// <summary>
        /// Records the press point, in pic00's coordinates, as the start of a drag.
        /// </summary>
        private void pic00_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = true;

            preX = e.X;
            preY = e.Y;
        }

        private void pic00_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging pans only in single layout.
            if (!mouseDown ||  _rows > 1 || _cols > 1)
            {
                return;
            }
            int xx = preX - e.X;
            int yy = preY - e.Y;

            // AutoScrollPosition reads back as negative offsets but is set with positive ones, so
            // the current values are negated before the drag distance is added.
            panel1.AutoScrollPosition = new Point(-panel1.AutoScrollPosition.X + xx, -panel1.AutoScrollPosition.Y + yy);

        }

        private void pic00_MouseUp(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                mouseDown = false;
            }
        }

        /// <summary>
        /// Scrolls panel1 by 50 px per wheel event: down for a negative Delta, up otherwise.
        /// </summary>
        private void pnlRight_MouseWheel(object sender, MouseEventArgs e)
        {
            //判断是否为panel.Client区域
            Rectangle rec = this.panel1.ClientRectangle;
            // Shifts panel1's client area by its Location so it can be tested against e.Location,
            // which is relative to the form.
            rec.Offset(this.panel1.Location);
            if (!rec.Contains(e.Location))
            {
                return;
            }

            Point pos;
            if (e.Delta < 0)
            {
                pos = new Point(-panel1.AutoScrollPosition.X, -panel1.AutoScrollPosition.Y + 50);
                panel1.AutoScrollPosition = pos;
                panel1.AutoScrollPosition = pos;
            }
            else
            {
                pos = new Point(-panel1.AutoScrollPosition.X, -panel1.AutoScrollPosition.Y - 50);
                panel1.AutoScrollPosition = pos;
                panel1.AutoScrollPosition = pos;
            }
        }

        /// <summary>
        /// Disposes the designer components before the base form runs its own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Every grid box shares pic_DoubleClick, while only pic00 gets the
        /// drag handlers and starts visible.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmShowImage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.pic12 = new System.Windows.Forms.PictureBox();
            this.pic11 = new System.Windows.Forms.PictureBox();
            this.pic10 = new System.Windows.Forms.PictureBox();
            this.pic02 = new System.Windows.Forms.PictureBox();
            this.pic01 = new System.Windows.Forms.PictureBox();
            this.pic00 = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbbMovePre = new System.Windows.Forms.ToolStripButton();
            this.tbbMoveNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbbFitSize = new System.Windows.Forms.ToolStripButton();
            this.tbbFactSize = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.tbbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tbbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbbExit = new System.Windows.Forms.ToolStripButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic00)).BeginInit();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.pic12);
            this.panel1.Controls.Add(this.pic11);
            this.panel1.Controls.Add(this.pic10);
            this.panel1.Controls.Add(this.pic02);
            this.panel1.Controls.Add(this.pic01);
            this.panel1.Controls.Add(this.pic00);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(855, 460);
            this.panel1.TabIndex = 1;
            // 
            // pic12
            // 
            this.pic12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic12.Location = new System.Drawing.Point(575, 221);
            this.pic12.Name = "pic12";
            this.pic12.Size = new System.Drawing.Size(276, 225);
            this.pic12.TabIndex = 5;
            this.pic12.TabStop = false;
            this.pic12.Visible = false;
            this.pic12.DoubleClick += new System.EventHandler(this.pic_DoubleClick);
            // 
            // pic11
            // 
            this.pic11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic11.Location = new System.Drawing.Point(294, 221);
            this.pic11.Name = "pic11";
            this.pic11.Size = new System.Drawing.Size(276, 225);
            this.pic11.TabIndex = 4;
            this.pic11.TabStop = false;
            this.pic11.Visible = false;
            this.pic11.DoubleClick += new System.EventHandler(this.pic_DoubleClick);
            // 
            // pic10
            // 
            this.pic10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic10.Location = new System.Drawing.Point(12, 221);
            this.pic10.Name = "pic10";
            this.pic10.Size = new System.Drawing.Size(276, 225);
            this.pic10.TabIndex = 3;
            this.pic10.TabStop = false;
            this.pic10.Visible = false;
            this.pic10.DoubleClick += new System.EventHandler(this.pic_DoubleClick);
            // 
            // pic02
            // 
            this.pic02.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic02.Location = new System.Drawing.Point(575, 12);
            this.pic02.Name = "pic02";
            this.pic02.Size = new System.Drawing.Size(276, 203);
            this.pic02.TabIndex = 2;
            this.pic02.TabStop = false;
            this.pic02.Visible = false;
            this.pic02.DoubleClick += new System.EventHandler(this.pic_DoubleClick);
            // 
            // pic01
            // 
            this.pic01.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic01.Location = new System.Drawing.Point(294, 12);
            this.pic01.Name = "pic01";
            this.pic01.Size = new System.Drawing.Size(276, 203);
            this.pic01.TabIndex = 1;
            this.pic01.TabStop = false;
            this.pic01.Visible = false;
            this.pic01.DoubleClick += new System.EventHandler(this.pic_DoubleClick);
            // 
            // pic00
            // 
            this.pic00.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic00.Location = new System.Drawing.Point(12, 12);
            this.pic00.Name = "pic00";
            this.pic00.Size = new System.Drawing.Size(276, 203);
            this.pic00.TabIndex = 0;
            this.pic00.TabStop = false;
            this.pic00.DoubleClick += new System.EventHandler(this.pic_DoubleClick);
            this.pic00.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic00_MouseUp);
            this.pic00.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic00_MouseDown);
            this.pic00.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic00_MouseMove);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.toolStrip1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 460);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(855, 33);
            this.panel2.TabIndex = 2;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbbMovePre,
            this.tbbMoveNext,
            this.toolStripSeparator1,
            this.tbbFitSize,
            this.tbbFactSize,
            this.toolStripDropDownButton1,
            this.tbbZoomOut,
            this.tbbZoomIn,
            this.toolStripSeparator3,
            this.tbbExit});
            this.toolStrip1.Location = new System.Drawing.Point(208, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(408, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tbbMovePre
            // 
            this.tbbMovePre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbbMovePre.Image = ((System.Drawing.Image)(resources.GetObject("tbbMovePre.Image")));
            this.tbbMovePre.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbbMovePre.Name = "tbbMovePre";
            this.tbbMovePre.Size = new System.Drawing.Size(48, 22);
            this.tbbMovePre.Text = "上一张";
            this.tbbMovePre.Click += new System.EventHandler(this.tbbMovePre_Click);
            // 
            // tbbMoveNext
            // 
            this.tbbMoveNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbbMoveNext.Image = ((System.Drawing.Image)(resources.GetObject("tbbMoveNext.Image")));
            this.tbbMoveNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbbMoveNext.Name = "tbbMoveNext";
            this.tbbMoveNext.Size = new System.Drawing.Size(48, 22);
            this.tbbMoveNext.Text = "下一张";
            this.tbbMoveNext.Click += new System.EventHandler(this.tbbMoveNext_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbbFitSize
            // 
            this.tbbFitSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbbFitSize.Image = ((System.Drawing.Image)(resources.GetObject("tbbFitSize.Image")));
            this.tbbFitSize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbbFitSize.Name = "tbbFitSize";
            this.tbbFitSize.Size = new System.Drawing.Size(60, 22);
            this.tbbFitSize.Text = "适合大小";
            this.tbbFitSize.Click += new System.EventHandler(this.tbbFitSize_Click);
            // 
            // tbbFactSize
            // 
            this.tbbFactSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbbFactSize.Image = ((System.Drawing.Image)(resources.GetObject("tbbFactSize.Image")));
            this.tbbFactSize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbbFactSize.Name = "tbbFactSize";
            this.tbbFactSize.Size = new System.Drawing.Size(60, 22);
            this.tbbFactSize.Text = "原始大小";
            this.tbbFactSize.Click += new System.EventHandler(this.tbbFactSize_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem1,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5});
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(69, 22);
            this.toolStripDropDownButton1.Text = "多张显示";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(95, 22);
            this.toolStripMenuItem2.Text = "1*1";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(95, 22);
            this.toolStripMenuItem3.Text = "1*2";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(95, 22);
            this.toolStripMenuItem1.Text = "1*3";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(95, 22);
            this.toolStripMenuItem4.Text = "2*2";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(95, 22);
            this.toolStripMenuItem5.Text = "2*3";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // tbbZoomOut
            // 
            this.tbbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbbZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("tbbZoomOut.Image")));
            this.tbbZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbbZoomOut.Name = "tbbZoomOut";
            this.tbbZoomOut.Size = new System.Drawing.Size(36, 22);
            this.tbbZoomOut.Text = "放大";
            this.tbbZoomOut.Click += new System.EventHandler(this.tbbZoomOut_Click);
            // 
            // tbbZoomIn
            // 
            this.tbbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbbZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("tbbZoomIn.Image")));
            this.tbbZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbbZoomIn.Name = "tbbZoomIn";
            this.tbbZoomIn.Size = new System.Drawing.Size(36, 22);
            this.tbbZoomIn.Text = "缩小";
            this.tbbZoomIn.Click += new System.EventHandler(this.tbbZoomIn_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tbbExit
            // 
            this.tbbExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbbExit.Image = ((System.Drawing.Image)(resources.GetObject("tbbExit.Image")));
            this.tbbExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbbExit.Name = "tbbExit";
            this.tbbExit.Size = new System.Drawing.Size(36, 22);
            this.tbbExit.Text = "退出";
            this.tbbExit.Click += new System.EventHandler(this.tbbExit_Click);
            // 
            // frmShowImage
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 493);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "frmShowImage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "图片浏览";
            this.Resize += new System.EventHandler(this.frmShowOrderImage_Resize);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic00)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
