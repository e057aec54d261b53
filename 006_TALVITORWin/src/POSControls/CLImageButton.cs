/*
 * A button draws its own product tile, with a picture area on top and the name and a price line
 * below it. The fields hold the product data. SetButtonPropertyByDataRow fills them from a data
 * row and picks a skin from the accessory flag. Both constructors attach the Paint handler, which
 * reads the fields on every repaint, so changing a property shows up only at the next paint.
 */
using DevExpress.XtraEditors;
using System.Data;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.Win.FTP;
using TALVITOR.Utility;

namespace TALVITOR.Win.POSControls
{
    public class CLImageButton : SimpleButton
    {
        private string invcode = string.Empty;

        public string InvCode
        {
            get { return invcode; }
            set { invcode = value; }
        }

        private string invname = string.Empty;

        public string InvName
        {
            get { return invname; }
            set { invname = value; }
        }

        private string imageFileName = string.Empty;

        public string ImageFileName
        {
            get { return imageFileName; }
            set { imageFileName = value; }
        }

        private decimal price;

        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }

        private decimal disrate;

        public decimal Disrate
        {
            get { return disrate; }
            set { disrate = value; }
        }

        private bool discount;

        public bool Discount
        {
            get { return discount; }
            set { discount = value; }
        }

        private decimal num;

        public decimal Num
        {
            get { return num; }
            set { num = value; }
        }

        private bool showImgName;

        public bool ShowImageName
        {
            get { return showImgName; }
            set { showImgName = value; }
        }

        /// <summary>
        /// SetButtonPropertyByDataRow compares against this value and resets the skin only when the
        /// type changes, so a reused button of the same type keeps its current skin.
        /// </summary>
        private CLInvButton.InvButtonType invtype;

        public CLInvButton.InvButtonType ButtonType
        {
            get { return invtype; }
            set { invtype = value; }
        }

        public CLImageButton()
        {
            this.Paint += new PaintEventHandler(CLImageButton_Paint);
        }

        public CLImageButton(string invCode, string invName, string imageFileName, decimal num, decimal price,
            decimal disrate, bool discount)
        {
            this.invcode = invCode;
            this.invname = invName;
            this.imageFileName = imageFileName;
            this.num = num;
            this.price = price;
            this.disrate = disrate;
            this.discount = discount;
            this.Paint += new PaintEventHandler(CLImageButton_Paint);
        }

        /// <summary>
        /// The row must have the columns cinvcode, cinvname, baccessary, cpiccode, bdiscount,
        /// ddisrate and dsalecost. Num is not set here and keeps its earlier value.
        /// </summary>
        public void SetButtonPropertyByDataRow(System.Data.DataRow rowInv)
        {
            InvCode = rowInv["cinvcode"].ToString();
            InvName = rowInv["cinvname"].ToString();

            //如果是配件商品
            if (TypeConvert.ToBool(rowInv["baccessary"]) == true)
            {
                //如果配件商品按钮颜色设置
                if (ButtonType != CLInvButton.InvButtonType.Accessary)
                {
                    ButtonType = CLInvButton.InvButtonType.Accessary;
                    this.LookAndFeel.SkinName = "Money Twins";
                }

            }
            else
            {
                if (ButtonType != CLInvButton.InvButtonType.Normal)
                {
                    ButtonType = CLInvButton.InvButtonType.Normal;
                    this.LookAndFeel.SkinName = "The Asphalt World";
                }
            }

            if (TypeConvert.ToString(rowInv["cpiccode"]).Length > 0)
            {
                // The picture path is the local FTP directory joined with cpiccode; an empty code
                // clears the path, so no picture is drawn.
                ImageFileName = Path.Combine(FTPUploadAsyncHelper.LocalDirectory, rowInv["cpiccode"].ToString());
            }
            else
                ImageFileName = string.Empty;

            this.Tag = rowInv["cinvcode"].ToString();
            Discount = TypeConvert.ToBool(rowInv["bdiscount"]);
            Disrate = TypeConvert.ToDecimal(rowInv["ddisrate"]);
            Price = TypeConvert.ToDecimal(rowInv["dsalecost"]);
            // A button that was hidden becomes visible again when it is refilled from a row.
            if (Visible == false)
                Visible = true;
        }
        //自绘制图片，商品名称
        private void CLImageButton_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The picture rectangle is inset 5 px and leaves 42 px at the bottom for the two
                // text lines. A 100×120 button gives an 88×73 area at (5,5), with the border one
                // pixel outside it.
                Rectangle rectPic = new Rectangle(5, 5, this.Width - 12, this.Height - 47);
                e.Graphics.DrawRectangle(new Pen(Color.LightSkyBlue), rectPic.X - 1, rectPic.Y - 1, rectPic.Width + 2,
                    rectPic.Height + 2);

                //获取商品图片

                if (imageFileName.Length > 0)
                {
                    bool isServerFile = false;
                    string loadFileName = imageFileName;
                    // If the plain path is missing, a file with a trailing underscore is used and
                    // loaded as a server file. If neither file exists, the load error is swallowed
                    // and nothing is drawn.
                    if (File.Exists(imageFileName) == false)
                    {
                        if (File.Exists(imageFileName + "_"))
                        {
                            isServerFile = true;
                            loadFileName = imageFileName + "_";
                        }
                    }
                    try
                    {
                        using (Image img = ImageHelper.FromFile(loadFileName, rectPic.Width, rectPic.Height, this.BackColor, isServerFile))
                        {
                        // Smaller images are centred: an 88 px wide area and a 60 px image give x
                        // = 5 + 14 = 19. A dimension that is not smaller starts at the area's
                        // edge.
                        e.Graphics.DrawImage(img, rectPic.X + (rectPic.Width > img.Width ? (rectPic.Width - img.Width) / 2 : 0),
                            rectPic.Y + (rectPic.Height > img.Height ? (rectPic.Height - img.Height) / 2 : 0));
                        }
                    }
                    catch { }
                }

                // The name sits 32 px above the bottom edge, and the price line is drawn at Height
                // − 15.
                Rectangle rectText = new Rectangle(5, this.Height - 32, this.Width - 8, 20);
                e.Graphics.DrawString(invname, new Font("宋体", 11, FontStyle.Bold), Brushes.Black, rectText);
                if (price != 0)
                {
                    // For example, a price of 12.5 with a discount rate of 85 and a Num of 2 gives
                    // "￥12.50 折85% 数2". The discount part appears only when the flag is set and
                    // the rate is strictly between 0 and 100, and the quantity part only when Num
                    // is positive.
                    e.Graphics.DrawString(price.ToString("￥0.00") +
                        (discount == true && disrate > 0 && disrate < 100 ? " 折" + disrate.ToString("0.##") + "%" : "") +
                        (num > 0 == true ? " 数" + num.ToString("0.##") : ""),
                        new Font("宋体", 9), Brushes.Black, new Point(5, this.Height - 15));
                }
            }
            catch
            { }
        }
    }

}
