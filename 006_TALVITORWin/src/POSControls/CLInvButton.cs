/*
 * A DevExpress button standing for one item on sale, which draws its own text through a Paint
 * handler: the item name near the top and a price line near the bottom-left. The properties only
 * store values, and the handler reads them at paint time, so a change shows on the next repaint.
 */
using DevExpress.XtraEditors;
using System.Drawing;
using System.Windows.Forms;

namespace TALVITOR.Win.POSControls
{
    public class CLInvButton : SimpleButton
    {
        /// <summary>
        /// Kind of item the button stands for, held in ButtonType.
        /// </summary>
        public enum InvButtonType
        {
            Normal =        0,          //普通商品
            Accessary =     1,          //附属商品
            FixAccessary =  2,          //绑定商品
            DynamicAccessary = 3,       //动态商品
        }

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
        private decimal price;  //单价
        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }
        private decimal disrate;    //折扣率
        public decimal Disrate
        {
            get { return disrate; }
            set { disrate = value; }
        }
        private bool discount;  //是否设置了折扣
        public bool Discount
        {
            get { return discount; }
            set { discount = value; }
        }
        private decimal num;    //数量，表示已经点了几个
        public decimal Num
        {
            get { return num; }
            set { num = value; }
        }
        private InvButtonType invtype;
        public InvButtonType ButtonType
        {
            get { return invtype; }
            set { invtype = value; }
        }
        public CLInvButton()
        {
            // Subscribing here makes every instance draw its text on each Paint event.
            this.Paint += new PaintEventHandler(CLInvButton_Paint);
        }
        private void CLInvButton_Paint(object sender, PaintEventArgs e)
        {
            // Any exception while drawing is swallowed, so a failed paint does not throw out of
            // the handler.
            try
            {
                // The name box starts 5 px in and 10 px down and is 40 px high, and DrawString
                // wraps the name within it.
                Rectangle rectname = new Rectangle(5, 10, this.Width - 8, 40);
                e.Graphics.DrawString(invname, new Font("宋体",11, FontStyle.Bold), Brushes.Black, rectname);
                //价格、打折、数量显示在左下角
                if (price != 0)
                {
                    // With price 12.5, discount on, disrate 85 and num 2 this gives ￥12.50 折85%
                    // 数2; a disrate of 0 or at least 100, or a num of 0, drops that part.
                    e.Graphics.DrawString(price.ToString("￥0.00") + ((discount && disrate > 0 && disrate < 100)? " 折" + disrate.ToString("0.##")+"%" : "") + ((num > 0)? " 数" + num.ToString("0.##"):""), new Font("宋体",9), Brushes.Black, new Point(5, this.Height-20));
                }
            }
            catch
            {
            }
        }
    }
}
