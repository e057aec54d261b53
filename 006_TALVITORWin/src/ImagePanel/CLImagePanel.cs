/*
 * Shows one image in a panel. A PictureBox stretches the image and is inset 3 pixels on each side,
 * so the panel's background shows as a frame that turns blue while Selected is true. Changing
 * Selected raises SelectedChange. Mouse and click events on the PictureBox are passed on to the
 * panel's own On… methods, so subscribers to the panel see clicks on the image. A CLNumberLabel
 * holding a selection number, the image name and an optional caption exists only between
 * AddSelectNumber and RemoveSelectNumber. ShowImageName and ImageCaption refresh that label
 * whenever it exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TALVITOR.Win.ImagePanel
{
    /// <summary>
    /// 常用图片显示控件
    /// </summary>
    public class CLImagePanel : Panel
    {
        private PictureBox picBox;
        private Image img;
        private bool selected;
        private bool showImgName;

        public bool ShowImageName
        {
            get { return showImgName; }
            set
            {
                showImgName = value;
                RefreshCLNumberLabel();
            }
        }

        public string ImageCaption
        {
            get { return imageCaption; }
            set
            {
                imageCaption = value;
                RefreshCLNumberLabel();
            }
        }

        /// <summary>
        /// Re-sends the label's current number and shows the caption only when ShowImageName is
        /// true. With no label it does nothing, so a caption set before AddSelectNumber is just
        /// stored until then.
        /// </summary>
        void RefreshCLNumberLabel()
        {
            if (lblnumber != null)
            {
                lblnumber.SetNumber(lblnumber.Number, imageName, showImgName ? imageCaption : string.Empty);
            }
        }

        private int resourceImageIndex;
        /// <summary>
        /// 资源图片序号。为-1表示自定义图片。
        /// </summary>
        public int ResourceImageIndex
        {
            get { return resourceImageIndex; }
            set { resourceImageIndex = value; }
        }

        private int recordImageId;

        public int RecordImageId
        {
            get { return recordImageId; }
            set { recordImageId = value; }
        }

        /// <summary>
        /// The backing delegate behind the explicit SelectedChange accessors. Selected calls it
        /// directly.
        /// </summary>
        private EventHandler selectedChangeHandler;

        public event EventHandler SelectedChange
        {
            add
            {
                selectedChangeHandler += value;
            }
            remove
            {
                selectedChangeHandler -= value;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private CLNumberLabel lblnumber;
        private string imageName = string.Empty;
        private string imageCaption = string.Empty;
        public CLImagePanel(Image img, string imageName, int recordImageId, int resourceImageIndex)
        {
            // InitializeComponent runs first, so the panel is already 100x100 when the PictureBox
            // is sized below (94x94 at 3,3), and the Resize handler is attached.
            this.InitializeComponent();
            this.img = img;
            this.imageName = imageName;
            this.recordImageId = recordImageId;
            this.resourceImageIndex = resourceImageIndex;
            this.BackColor = Color.Gainsboro;

            picBox = new PictureBox();

            picBox.BackColor = Color.DarkGray;
            picBox.Location = new Point(3, 3);
            picBox.Size = new System.Drawing.Size(this.Size.Width - 6, this.Size.Height - 6);
            picBox.Name = imageName;
            picBox.SizeMode = PictureBoxSizeMode.StretchImage;
            // With a null image the PictureBox stays empty, showing only its dark grey background.
            if (img != null)
            {
                picBox.Image = img;
            }
            // The PictureBox covers almost all of the panel, so these handlers pass its events on
            // to the panel.
            picBox.MouseClick += new MouseEventHandler(picBox_MouseClick);
            picBox.MouseEnter += new EventHandler(picBox_MouseEnter);
            picBox.MouseLeave += new EventHandler(picBox_MouseLeave);
            picBox.Click += new EventHandler(picBox_Click);
            picBox.DoubleClick += new EventHandler(picBox_DoubleClick);
            this.Controls.Add(picBox);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CLImagePanel
            // 
            this.Size = new System.Drawing.Size(100, 100);
            this.Resize += new System.EventHandler(this.CLImagePanel_Resize);
            this.ResumeLayout(false);

        }

        private void picBox_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }

        private void picBox_DoubleClick(object sender, EventArgs e)
        {
            this.OnDoubleClick(e);
        }

        private void picBox_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        private void picBox_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void picBox_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        public Image Image
        {
            get { return img; }
            set
            {
                img = value;
                // The PictureBox is updated as well, so a new image appears at once and null
                // clears it.
                picBox.Image = img;
            }
        }
        public string ImageName
        {
            get { return imageName; }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                // Nothing happens when the value is unchanged, so setting the same value raises no
                // event. The colour and the field are updated before the handler runs, so handlers
                // read the new state.
                if (selected != value)
                {
                    SelectPic(value);
                    selected = value;
                    if (selectedChangeHandler != null)
                    {
                        selectedChangeHandler(this, new EventArgs());
                    }
                }
            }
        }

        private void SelectPic(bool selected)
        {
            if (selected)
            {
                this.BackColor = Color.DodgerBlue;
            }
            else
            {
                this.BackColor = Color.Gainsboro;
            }
        }

        /// <summary>
        /// 带有标签的商品，取得选择序号,商品是未选择状态返回0
        /// </summary>
        public int SelectNumber
        {
            get
            {
                // Gives 0 when no number label exists, which also happens after
                // RemoveSelectNumber.
                if (this.lblnumber != null)
                {
                    return this.lblnumber.Number;
                }
                else
                {
                    return 0;
                }
            }
        }

        public void AddSelectNumber(int number)
        {
            // The label is created once, at (1,1), and brought in front of the PictureBox. Later
            // calls only update its number and text.
            if (lblnumber == null)
            {
                lblnumber = new CLNumberLabel();
                this.Controls.Add(lblnumber);
                lblnumber.Location = new Point(1, 1);
                lblnumber.BringToFront();
            }
            // The caption is passed only while ShowImageName is true. Otherwise the two-argument
            // overload is used.
            if (showImgName)
            {
                lblnumber.SetNumber(number, imageName, imageCaption);
            }
            else
            {
                lblnumber.SetNumber(number, imageName);
            }
        }

        public void RemoveSelectNumber()
        {
            if (lblnumber != null)
            {
                // The label is removed, disposed and set to null, so SelectNumber gives 0 and the
                // next AddSelectNumber builds a new label.
                this.Controls.Remove(lblnumber);
                lblnumber.Dispose();
                lblnumber = null;
            }
        }

        private void CLImagePanel_Resize(object sender, EventArgs e)
        {
            // Keeps the 3-pixel inset on each side. For example, a 120x80 panel gives a 114x74
            // PictureBox.
            picBox.Size = new System.Drawing.Size(this.Size.Width - 6, this.Size.Height - 6);
        }
    }
}
