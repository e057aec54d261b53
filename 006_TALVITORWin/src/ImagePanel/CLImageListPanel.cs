/*
 * Lays out image tiles, each a CLImagePanel held both as a child control and in the Items
 * collection. The two are kept in the same order, so one index names the same tile in each. Tiles
 * are placed row by row, Cols per row, at ImageSize. Zooming steps that size through the parallel
 * lstWidth and lstHeight lists, then RedrawImageList lays the tiles out again. Clicks flip each
 * tile's Selected flag, and newImage_SelectedChange turns those changes into SelectedItems, the
 * current image, SelectIndex and, in multi-select mode, a selection number mirrored into an
 * optional CLNumberPanel. A context menu routes show, remove, export and zoom commands through
 * cm_ItemClicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using TALVITOR.Win.ImagePanel;

namespace TALVITOR.Win.ImagePanel
{
    public class CLImageListPanel : DevExpress.XtraEditors.PanelControl
    {
        /// <summary>
        /// Raised by RemoveImage while the tile is still in Items, and only when its DeleteFile
        /// argument is true, so the arguments describe the tile being deleted.
        /// </summary>
        public event AfterRemoveImageHandler AfterRemoveImage;
        /// <summary>
        /// When anything is subscribed, a tile double-click is forwarded here with the tile as
        /// sender instead of opening the frmShowImage viewer.
        /// </summary>
        public event System.EventHandler DoubleClickImage;
        /// <summary>
        /// Tiles per row; the default -1 makes i % cols zero for every index, so each tile starts a
        /// new row and the list is one column wide.
        /// </summary>
        private int cols = -1;
        /// <summary>
        /// Every tile in display order; its indexes must match those of Controls, because AddImage
        /// and RemoveImage index both with the same number.
        /// </summary>
        private CLImagePanelCollection alList = null;
        /// <summary>
        /// Selected tiles in the order they were selected; in multi-select mode the last entry
        /// becomes the current tile, and in single-select mode newImage_SelectedChange leaves only
        /// the current tile here.
        /// </summary>
        private CLImagePanelCollection alSelectedItems = null;

        private void VoucherPanel_Scroll(object sender, DevExpress.XtraEditors.XtraScrollEventArgs e)
        {
            this.Refresh();
        }


        public CLImagePanelCollection Items
        {
            get
            {
                return this.alList;
            }
        }
        public CLImagePanelCollection SelectedItems
        {
            get
            {
                return this.alSelectedItems;
            }
        }

        /// <summary>
        /// Set by newImage_SelectedChange to the tile last selected in single-select mode, or to
        /// the last entry of alSelectedItems in multi-select mode, where it becomes null once
        /// nothing is selected.
        /// </summary>
        CLImagePanel curImage = null;
        public CLImagePanel SelectedImage
        {
            get { return this.curImage; }
        }

        /// <summary>
        /// The tile the mouse most recently entered; the context menu's show and remove-current
        /// commands act on this tile rather than on the selection.
        /// </summary>
        CLImagePanel curMouseImage = null;
        public CLImagePanel CurrentMouseImage
        {
            get
            {
                return curMouseImage;
            }
        }

        /// <summary>
        /// Optional companion list; in multi-select mode each selection number and image name is
        /// added to it and removed on deselection, and a null value skips that step.
        /// </summary>
        CLNumberPanel panelNumber;
        [System.ComponentModel.Browsable(false)]
        public CLNumberPanel CLNumberPanel
        {
            get { return this.panelNumber; }
            set { panelNumber = value; }
        }

        /// <summary>
        /// Chooses between toggling many tiles and single selection, both in the click handler and
        /// in newImage_SelectedChange.
        /// </summary>
        bool multi = false;
        [System.ComponentModel.DefaultValue(false)]
        public bool AllowMultiSelect
        {
            get { return this.multi; }
            set { this.multi = value; }
        }

        private int selectindex = -1;
        [System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(-1)]
        public int SelectIndex
        {
            get { return this.selectindex; }
            // The value is stored even when out of range; only an index inside Items also selects
            // that tile, and a value of -1 deselects nothing.
            set
            {
                this.selectindex = value;
                if (this.selectindex >= 0 && this.selectindex < this.alList.Count)
                {
                    this.SelectImage((CLImagePanel)this.alList[this.selectindex]);
                }
            }
        }

        /// <summary>
        /// Counts by scanning every tile's Selected flag rather than reading the SelectedItems
        /// list.
        /// </summary>
        public int SelectCount
        {
            get
            {
                int n = 0;
                foreach (CLImagePanel panImage in this.Items)
                {
                    if (panImage.Selected)
                        n++;
                }
                return n;
            }
        }

        /// <summary>
        /// Only raises the tile's Selected flag; clearing the previous tile in single-select mode
        /// and updating the lists are left to newImage_SelectedChange.
        /// </summary>
        private void SelectImage(CLImagePanel panImage)
        {
            panImage.Selected = true;
        }

        private bool showImageNameOnLabelNumber = false;
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowImageNameOnLableNumber
        {
            get { return this.showImageNameOnLabelNumber; }
            set 
            {
                // Pushes the flag to existing tiles only when it changes; tiles added later pick
                // it up in AddImage.
                if (this.showImageNameOnLabelNumber != value)
                {
                    this.showImageNameOnLabelNumber = value;
                    for (int k = 0; k < this.Items.Count; k++)
                    {
                        Items[k].ShowImageName = this.showImageNameOnLabelNumber;
                    }
                }
            }
        }

        private bool allowEdit = true;
        public bool AllowEdit
        {
            get
            {
                return this.allowEdit;
            }
            set
            {
                this.allowEdit = value;

                // Turning editing off hides the remove-current, remove-selected and import items,
                // while show, export and zoom stay available; the menu items must already exist,
                // so InitializeComponent has to run before this setter.
                this.ResetMenuStatus();
            }
        }

        private void ResetMenuStatus()
        {

            this.m_RemoveCurItem.Visible = this.m_RemoveItem.Visible = this.m_ImportImage.Visible = this.allowEdit;
        }
        /// <summary>
        /// Parallel zoom steps: index k of lstWidth and lstHeight together form one tile size, and
        /// the zoom and fit methods walk them as if ordered from smallest to largest.
        /// </summary>
        private List<int> lstWidth;
        private List<int> lstHeight;

        /// <summary>
        /// Size given to the first tile added and to every tile on redraw; setting it through the
        /// property moves or resizes nothing until RedrawImageList runs.
        /// </summary>
        private Size imageSize = new Size();
        [System.ComponentModel.Browsable(false)]
        public Size ImageSize
        {
            get { return this.imageSize; }
            set { this.imageSize = value; }
        }

        [System.ComponentModel.DefaultValue(-1)]
        public int Cols
        {
            get { return this.cols; }
            set { this.cols = value; }
        }

        /// <summary>
        /// Picks the step just before the first height taller than panelHeight, or the smallest
        /// step if even the first is taller, or the largest step if none is taller. For heights 60,
        /// 90 and 120, a panel height of 100 gives 90, 50 gives 60 and 200 gives 120. It returns
        /// true only when the height changes and does not redraw, so the caller must call
        /// RedrawImageList.
        /// </summary>
        public bool FitImageSizeToPanelHeight(int panelHeight)
        {
            int n = -1;
            for (int i = 0; i < this.lstHeight.Count; i++)
            {
                if (this.lstHeight[i] > panelHeight)
                {
                    if (i > 0)
                    {
                        n = i - 1;
                        break;
                    }
                    else
                    {
                        n = 0;
                        break;
                    }
                }
            }
            if (n == -1)
                n = this.lstHeight.Count - 1;

            if (this.imageSize.Height != this.lstHeight[n])
            {
                this.imageSize = new Size(this.lstWidth[n], this.lstHeight[n]);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 清除ImagePanel图片列表上的各个图片
        /// </summary>
        public void Clear()
        {
            // Child controls, both lists and the selection index are reset together so Controls
            // and Items stay index-aligned for later AddImage calls.
            this.Controls.Clear();
            this.alSelectedItems.Clear();
            this.alList.Clear();

            this.selectindex = -1;
            this.curImage = null;
        }
        /// <summary>
        /// 拷贝ImagePanel Collection列表中所有的ImagePanel对象到ImageListPanel面板上。
        /// </summary>
        /// <param name="panImageList"></param>
        public void CopyItemsTo(CLImageListPanel panImageList)
        {
            panImageList.Clear();
            // Cols and the image size are copied before any AddImage call, because AddImage reads
            // both when placing the target's tiles.
            panImageList.Cols = this.cols;
            panImageList.imageSize = this.imageSize;
            panImageList.ShowImageNameOnLableNumber = this.showImageNameOnLabelNumber;

            for (int i = 0; i < this.Items.Count; i++)
            {
                CLImagePanel panImage = this.Items[i];
                // Each tile is rebuilt in the target from the same Image and identifiers, so
                // selection flags and numbers start fresh and only SelectIndex is applied below.
                panImageList.AddImage(panImage.Image, panImage.ImageName, panImage.RecordImageId, panImage.ResourceImageIndex);
            }
            if (this.Items.Count > 0)
            {
                panImageList.SelectIndex = this.selectindex;
            }
        }

        ContextMenuStrip cm;
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolStripMenuItem m_ShowImage;
        private System.Windows.Forms.ToolStripMenuItem m_RemoveCurItem;
        private System.Windows.Forms.ToolStripMenuItem m_RemoveItem;
        private System.Windows.Forms.ToolStripSeparator tsp1;
        private System.Windows.Forms.ToolStripMenuItem m_ImportImage;
        private System.Windows.Forms.ToolStripMenuItem m_ExportImage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem m_ZoomOut;
        private System.Windows.Forms.ToolStripMenuItem m_ZoomIn;

        /// <summary>
        /// A tile whose index is a multiple of cols starts a new row 5 pixels below the previous
        /// tile; other tiles sit 5 pixels to its right. With cols 3, a 100x80 size and no scroll,
        /// tiles 0 to 3 land at (10,5), (115,5), (220,5) and (10,90). A Cols of 0 makes the modulo
        /// throw DivideByZeroException.
        /// </summary>
        public void RedrawImageList()
        {
            // Subtracting the scroll offsets turns layout positions into the client coordinates
            // that a child's Top and Left use while the panel is scrolled.
            int top = 5 - (int)this.VerticalScroll.Value;
            int left = 10 - (int)this.HorizontalScroll.Value;

            for (int i = 0, j = this.alList.Count; i < j; i++)
            {
                CLImagePanel panImage = this.alList[i];
                if (i > 0)
                {
                    CLImagePanel panImagePrev = this.alList[i - 1];
                    if (i % cols == 0)
                    {
                        top = panImagePrev.Top + panImagePrev.Height + 5;
                        left = 10 - (int)this.HorizontalScroll.Value;
                    }
                    else
                    {
                        top = panImagePrev.Top;
                        left = panImagePrev.Left + panImagePrev.Width + 5;
                    }
                }

                panImage.Top = top;
                panImage.Left = left;
                panImage.Size = imageSize;
            }

        }

        /// <summary>
        /// 添加图像到ImagePanel图片列表中，并返回添加的图片。
        /// </summary>
        /// <param name="img"></param>
        /// <returns>返回创建的ImagePanel对象</returns>
        public CLImagePanel AddImage(Image img, string imageName, int recordImageId, int resourceImageIndex)
        {
            // Places the new tile relative to the last child instead of recomputing the grid: a
            // new row starts 5 pixels below it at the left margin, otherwise the tile goes 5
            // pixels to its right at the same top. With cols 2 and 100x80 tiles at (10,5) and
            // (115,5), the third tile lands at (10,90).
            int top, left, i = this.alList.Count;
            top = 5;
            left = 10;

            bool isFirstColumn = i % cols == 0 ? true : false;
            Size sizeTemp = imageSize;  //当前要加入的图片的高宽
            if (i > 0)
            {
                // Reading Controls at the Items count minus one relies on both staying aligned;
                // the new tile also copies this control's size, so only the first tile takes
                // imageSize directly.
                Control obj = this.Controls[i - 1];
                if (obj != null)
                {
                    if (isFirstColumn)
                    {
                        top += (obj.Top + obj.Height);
                        left -= (int)this.HorizontalScroll.Value;
                    }
                    else
                    {
                        top = obj.Top;
                        left = obj.Left + obj.Width + 5;
                    }
                    sizeTemp = obj.Size;
                }
            }
            CLImagePanel newImage = new CLImagePanel(img, imageName, recordImageId, resourceImageIndex);

            // The tile joins Controls before its location and size are set and joins Items last,
            // so the same index refers to it in both.
            this.Controls.Add(newImage);
            newImage.Location = new Point(left, top);
            newImage.Size = sizeTemp;
            // Every tile routes its clicks, double-clicks, selection changes and mouse entry back
            // to this panel, where all selection and hover state is kept.
            newImage.MouseClick += new MouseEventHandler(newImage_MouseClick);
            newImage.DoubleClick += new EventHandler(newImage_DoubleClick);
            newImage.SelectedChange += new EventHandler(newImage_SelectedChange);
            newImage.MouseEnter += new EventHandler(newImage_MouseEnter);
            newImage.MouseLeave += new EventHandler(newImage_MouseLeave);
            newImage.ShowImageName = this.showImageNameOnLabelNumber;
            this.alList.Add(newImage);

            return newImage;
        }

        void newImage_MouseLeave(object sender, EventArgs e)
        {
        }

        void newImage_MouseEnter(object sender, EventArgs e)
        {
            this.curMouseImage = (CLImagePanel)sender;
        }

        void newImage_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button changes selection; other buttons leave it unchanged.
            if (e.Button == MouseButtons.Left)
            {
                CLImagePanel panImage = (CLImagePanel)sender;
                // In multi-select mode a click toggles the tile; in single-select mode it only
                // selects, first clearing the first entry in SelectedItems, and clicking an
                // already selected tile does nothing.
                if (this.multi)
                {
                    if (!panImage.Selected)
                    {
                        panImage.Selected = true;
                    }
                    else
                    {
                        panImage.Selected = false;
                    }
                }
                else
                {
                    if (!panImage.Selected)
                    {
                        //设置之前一个的选择项 
                        if (this.SelectedItems.Count > 0)
                            this.SelectedItems[0].Selected = false;
                        panImage.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same toggle rules as newImage_MouseClick, but without a button check and
        /// without clearing the previous tile in single-select mode.
        /// </summary>
        private void Image_Click(object sender, EventArgs e)
        {
            CLImagePanel panImage = (CLImagePanel)sender;
            if (this.multi)
            {
                if (!panImage.Selected)
                {
                    panImage.Selected = true;
                }
                else
                {
                    panImage.Selected = false;
                }
            }
            else
            { 
                if (!panImage.Selected)
                {
                    panImage.Selected = true;
                }
            }
        }
        void newImage_DoubleClick(object sender, EventArgs e)
        {
            if (DoubleClickImage != null)
            {
                DoubleClickImage(sender, e);
            }
            else
            {
                CLImagePanel pi = (CLImagePanel)sender;
                // With no subscriber, the viewer opens modally for this tile and blocks until it
                // closes.
                TALVITOR.Win.ImagePanel.frmShowImage fsi = new TALVITOR.Win.ImagePanel.frmShowImage(this,pi);
                fsi.ShowDialog();
            }
        }

        void newImage_SelectedChange(object sender, EventArgs e)
        {
            CLImagePanel panImage = (CLImagePanel)sender;
            if (this.multi)
            {

                if (panImage.Selected)
                {
                    this.alSelectedItems.Add(panImage);
                    int selectNumber = 0;
                    if (alSelectedItems.Count > 0)
                    {
                        // Searches 1 to 998 for the lowest number no selected tile carries, so
                        // numbers freed by deselection are reused: with tiles numbered 1 and 3
                        // selected, the new tile gets 2. The new tile is already in the list, so
                        // its own earlier SelectNumber also counts, and if every number is taken
                        // the result stays 0.
                        for (int i = 1; i < 999; i++)
                        {
                            bool isFind = false;
                            foreach (CLImagePanel pn in alSelectedItems)
                            {
                                if (i == pn.SelectNumber)
                                {
                                    isFind = true;
                                    break;
                                }
                            }
                            if (!isFind)
                            {
                                selectNumber = i;
                                break;
                            }
                        }
                    }
                    panImage.AddSelectNumber(selectNumber);
                    if (this.panelNumber != null)
                        panelNumber.AddItem(selectNumber, panImage.ImageName);

                }
                else
                {
                    if (this.panelNumber != null)
                    {
                        // The number is removed from the companion panel before RemoveSelectNumber
                        // clears it on the tile, because the panel removes by that number.
                        panelNumber.RemoveItem(panImage.SelectNumber);
                    }
                    panImage.RemoveSelectNumber();

                    this.alSelectedItems.Remove(panImage);
                }

                // The most recently selected remaining tile becomes current; selecting the tiles
                // at indexes 4 and 2 and then deselecting 2 leaves index 4 current.
                if (this.alSelectedItems.Count > 0)
                {
                    this.curImage = this.alSelectedItems[this.alSelectedItems.Count - 1];
                    this.selectindex = this.alList.IndexOf(curImage);
                }
                else
                {
                    this.curImage = null;
                    this.selectindex = -1;
                }
            }
            else
            {
                // Single-select mode acts only on selection: it clears the previous current tile,
                // makes this tile the sole SelectedItems entry and scrolls it into view, and
                // deselecting leaves curImage and selectindex unchanged.
                if (panImage.Selected)
                {
                    this.selectindex = this.alList.IndexOf((CLImagePanel)sender);
                    if (this.curImage != null && this.curImage != panImage)
                        this.curImage.Selected = false;
                    this.curImage = panImage;
                    this.alSelectedItems.Clear();
                    this.alSelectedItems.Add(panImage);

                    base.ScrollControlIntoView(this.curImage);
                }
            }
        }

        /// <summary>
        /// 删除图片,并置SelectNextAfterDelete为True
        /// </summary>
        /// <param name="index"></param>
        public void RemoveImage(int index)
        {
            RemoveImage(index, true, true);
        }
        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="index"></param>
        /// <param name="SelectNextAfterDelete">删除后是否选择下一张</param>
        public void RemoveImage(int index, bool SelectNextAfterDelete, bool DeleteFile)
        {
            // selectIndex is the tile to select afterwards: the same index, which after removal
            // holds the following tile, or one less when the last tile goes. With three tiles,
            // removing 1 selects the former tile 2 and removing 2 selects tile 1; removing the
            // only tile gives -1 and selects nothing.
            int selectIndex = index;
            bool needResetTop = selectIndex < this.Controls.Count - 1;
            if (selectIndex == this.Controls.Count - 1)
                selectIndex--;

            Control obj = this.Controls[index];

            //更新视图
            if (needResetTop)
            {
                // Each later control takes the Top of the one before it, closing the gap at once;
                // RedrawImageList at the end recomputes every position anyway.
                int topOfNext = obj.Top;

                for (int i = selectIndex + 1; i < this.Controls.Count; i++)
                {
                    int tempTopOfNext = this.Controls[i].Top;
                    this.Controls[i].Top = topOfNext;//为当前更新图片的前一个Top属性
                    topOfNext = tempTopOfNext;//保存当前图片的下一个
                }
            }

            //删除数据文件(如果存在的话）
            if (DeleteFile && this.AfterRemoveImage != null)
            {
                // The arguments are read from Items before anything is removed, so handlers get
                // the identifiers of the tile being deleted.
                TALVITOR.Win.ImagePanel.AfterRemoveImageEventArgs e = new TALVITOR.Win.ImagePanel.AfterRemoveImageEventArgs(this.alList[index].ImageName,this.alList[index].RecordImageId,this.alList[index].ResourceImageIndex);
                this.AfterRemoveImage(this, e);
            }

            // A selected tile is deselected and dropped from SelectedItems first, so the selection
            // list does not keep the removed tile.
            if (alList[index].Selected)
            {
                alList[index].Selected = false;
                alSelectedItems.Remove(alList[index]);
                if (this.curImage == alList[index])
                    this.curImage = null;
            }

            //更新左边的控件
            this.Controls.Remove(obj);
            //更新图片集合信息
            this.alList.RemoveAt(index);
            // Recomputed because every index after the removed one has moved down by one.
            this.selectindex = this.curImage == null ? -1 : this.alList.IndexOf(this.curImage);


            obj = null;

            //使上面下一张成为当前
            if (SelectNextAfterDelete && this.Controls.Count > 0 && selectIndex >= 0)
            {
                // Selecting the next tile only sets its Selected flag, and selectindex is then set
                // to that index directly.
                SelectImage(this.alList[selectIndex]);
                this.selectindex = selectIndex;
            }

            this.RedrawImageList();
        }

        /// <summary>
        /// 缩小、放大图标
        /// </summary>
        public void ZoomOut()
        {
            // Moves to the first width step larger than the current width, or does nothing at the
            // largest step. With widths 80, 120 and 160, a width of 120 becomes 160 and a width of
            // 100 becomes 120; the height comes from the same index.
            int w = this.imageSize.Width;
            if (this.lstWidth[this.lstWidth.Count - 1] <= w)
                return;

            int i = 0;
            for (i = 0; i < this.lstWidth.Count; i++)
            {
                if (this.lstWidth[i] > w)
                    break;
            }
            this.imageSize = new Size(this.lstWidth[i], this.lstHeight[i]);

            this.RedrawImageList();
        }
        public void ZoomIn()
        {
            // Moves to the last width step smaller than the current width, or does nothing at the
            // smallest step. With widths 80, 120 and 160, both 120 and 100 become 80.
            int w = this.imageSize.Width;
            if (this.lstWidth[0] >= w)
                return;

            int i;
            for (i = this.lstWidth.Count - 1; i >= 0; i--)
            {
                if (this.lstWidth[i] < w)
                    break;
            }
            this.imageSize = new Size(this.lstWidth[i], this.lstHeight[i]);

            this.RedrawImageList();
        }

        public Image GetThumbnailImage(string imageFileName, int widthOfThumbnailImage)
        {
            // The stream stays open until the thumbnail is drawn, because a Bitmap built from a
            // stream reads from it while in use.
            FileStream imgStream = new FileStream(imageFileName, FileMode.Open);
            Bitmap img = new Bitmap(imgStream);

            Image imgNew = GetThumbnailImage(img, widthOfThumbnailImage);
            imgStream.Close();
            imgStream.Dispose();
            return imgNew;
        }
        public Image GetThumbnailImage(Image sourceImage, int widthOfThumbnailImage)
        {
            Image imgNew;

            //原图宽高
            int widthOfSource = sourceImage.Width;
            int heightOfSource = sourceImage.Height;

            int cutPointX = 0;
            int cutPointY = 0;

            //缩略图宽高
            int heightOfThumbnailImage;
            // Thumbnails are never enlarged: a rate of 1 or more keeps the source size, otherwise
            // the height is scaled by the same rate and truncated. An 800x600 source at width 200
            // gives rate 0.25 and 200x150; a 100x50 source stays 100x50.
            float rate = (float)widthOfThumbnailImage / (float)widthOfSource;
            if (rate >= 1.0f)
            {
                widthOfThumbnailImage = widthOfSource;
                heightOfThumbnailImage = heightOfSource;
            }
            else
            {
                heightOfThumbnailImage = (int)((float)rate * heightOfSource);
            }

            //依照上图的定义，绘制高品质的缩略图
            imgNew = new Bitmap(widthOfThumbnailImage, heightOfThumbnailImage);
            Graphics g = Graphics.FromImage(imgNew);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // The whole source rectangle, starting at cut point 0,0, is drawn into the thumbnail
            // with bicubic interpolation.
            g.DrawImage(sourceImage, new Rectangle(0, 0, widthOfThumbnailImage, heightOfThumbnailImage), cutPointX, cutPointY, widthOfSource, heightOfSource, GraphicsUnit.Pixel);
            g.Dispose();
            return imgNew;
        }

        /// <summary>
        /// Dispatches on the clicked item's Name, so the names set in InitializeComponent must
        /// match these strings; any exception from a command is shown in a message box instead of
        /// propagating.
        /// </summary>
        private void cm_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                cm.Hide();
                switch (e.ClickedItem.Name)
                {
                    case "m_ShowImage":
                        {
                            // Show and remove-current act on the hovered tile and do nothing if no
                            // tile has been entered.
                            if (null == this.curMouseImage)
                                break;
                            TALVITOR.Win.ImagePanel.CLImagePanel pi = this.curMouseImage;
                            frmShowImage fsi = new frmShowImage(this,pi);
                            fsi.ShowDialog();                          
                            break;
                        }
                    case "m_RemoveCurItem":
                        {
                            if (null == this.curMouseImage)
                                break;
                            if (System.Windows.Forms.MessageBox.Show("确定要当前的图片吗？", "图片删除", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return;
                            CLImagePanel curImgPanel = this.curMouseImage;
                            // Removes without selecting a neighbour and with DeleteFile true, so
                            // AfterRemoveImage is raised; the hover reference is then cleared
                            // because it still points at the removed tile.
                            this.RemoveImage(this.alList.IndexOf(curImgPanel),false,true);
                            curMouseImage = null;
                            break;
                        }
                    case "m_RemoveItem":
                        {
                            if (System.Windows.Forms.MessageBox.Show("确定要删除你选中的图片吗？", "图片删除", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return;
                            // Walking from the end keeps the indexes of unvisited tiles valid
                            // while later ones are removed.
                            for (int i = this.alList.Count - 1; i >= 0; i--)
                            {
                                if (this.alList[i].Selected)
                                {
                                    //移除指定的图片
                                    this.RemoveImage(i,false,true);
                                }
                            }
                            break;
                        }
                    case "m_ExportImage":
                        {
                            if (this.alList.Count == 0)
                                return;
                            this.cm.Visible = false;
                            FolderBrowserDialog f = new FolderBrowserDialog();
                            f.Description = "请选择导出目标文件夹:";
                            f.ShowNewFolderButton = true;
                            f.RootFolder = Environment.SpecialFolder.Desktop;
                            if (DialogResult.OK != f.ShowDialog())
                                return;
                            string path = f.SelectedPath;
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                            // Writes each selected tile's image to the chosen folder as its
                            // ImageName with a .jpg extension, deleting any existing file of that
                            // name first.
                            for (int i = this.alList.Count - 1; i >= 0; i--)
                            {
                                if (this.alList[i].Selected)
                                {
                                    CLImagePanel curImgPanel = this.alList[i];
                                    if (File.Exists(path + "\\" + curImgPanel.ImageName + ".jpg"))
                                    {
                                        File.Delete(path + "\\" + curImgPanel.ImageName + ".jpg");
                                    }
                                    curImgPanel.Image.Save(path + "\\" + curImgPanel.ImageName + ".jpg");
                                }
                            }
                            break;
                        }
                    case "m_ImportImage":
                        {
                            // DoEvents lets pending window messages, such as repainting after the
                            // menu hides, run before the import starts.
                            Application.DoEvents();
                            this.ImportImage("voucher");
                            break;
                        }
                    case "m_ZoomOut":
                        {
                            this.ZoomOut();
                            break;
                        }
                    case "m_ZoomIn":
                        {
                            this.ZoomIn();
                            break;
                        }
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message, "图像浏览");
            }
        }

        public bool ImportImage(string imageTableName)
        {
 
            return false;
        }
        /// <summary>
        /// Builds the context menu; cm_ItemClicked matches items by the Name values set here, and
        /// AllowEdit changes the visibility of three of these fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.components= new System.ComponentModel.Container();
            this.cm = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_ShowImage = new System.Windows.Forms.ToolStripMenuItem();
            this.m_RemoveCurItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_RemoveItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsp1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_ImportImage = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ExportImage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_ZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.cm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // cm
            // 
            this.cm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ShowImage,
            this.m_RemoveCurItem,
            this.m_RemoveItem,
            this.tsp1,
            this.m_ImportImage,
            this.m_ExportImage,
            this.toolStripSeparator1,
            this.m_ZoomOut,
            this.m_ZoomIn});
            this.cm.Name = "cm";
            this.cm.Size = new System.Drawing.Size(161, 170);
            this.cm.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cm_ItemClicked);
            // 
            // m_ShowImage
            // 
            this.m_ShowImage.Name = "m_ShowImage";
            this.m_ShowImage.Size = new System.Drawing.Size(160, 22);
            this.m_ShowImage.Text = "浏览图片";
            // 
            // m_RemoveCurItem
            // 
            this.m_RemoveCurItem.Name = "m_RemoveCurItem";
            this.m_RemoveCurItem.Size = new System.Drawing.Size(160, 22);
            this.m_RemoveCurItem.Text = "删除当前图";
            // 
            // m_RemoveItem
            // 
            this.m_RemoveItem.Name = "m_RemoveItem";
            this.m_RemoveItem.Size = new System.Drawing.Size(160, 22);
            this.m_RemoveItem.Text = "删除选择的图片";
            // 
            // tsp1
            // 
            this.tsp1.Name = "tsp1";
            this.tsp1.Size = new System.Drawing.Size(157, 6);
            // 
            // m_ImportImage
            // 
            this.m_ImportImage.Name = "m_ImportImage";
            this.m_ImportImage.Size = new System.Drawing.Size(160, 22);
            this.m_ImportImage.Text = "导入图片";
            // 
            // m_ExportImage
            // 
            this.m_ExportImage.Name = "m_ExportImage";
            this.m_ExportImage.Size = new System.Drawing.Size(160, 22);
            this.m_ExportImage.Text = "导出图片";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
            // 
            // m_ZoomOut
            // 
            this.m_ZoomOut.Name = "m_ZoomOut";
            this.m_ZoomOut.Size = new System.Drawing.Size(160, 22);
            this.m_ZoomOut.Text = "放大";
            // 
            // m_ZoomIn
            // 
            this.m_ZoomIn.Name = "m_ZoomIn";
            this.m_ZoomIn.Size = new System.Drawing.Size(160, 22);
            this.m_ZoomIn.Text = "缩小";
            // 
            // VoucherPanel
            // 
            this.ContextMenuStrip = this.cm;
            this.cm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
