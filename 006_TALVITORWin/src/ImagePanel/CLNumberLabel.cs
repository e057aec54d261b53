/*
 * Provides a small numbered badge label bound to an image name. SetNumber writes the number, plus
 * an optional caption, as the text. The last decimal digit of the number picks the foreground and
 * background colours from two parallel ten-entry arrays. Numbers and names are readable only
 * through the Number and ImageName getters. The constructor sets the default look: a 15×16 bold
 * label with a single border.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TALVITOR.Win.ImagePanel
{
    /// <summary>
    /// 自定义的编号标签
    /// </summary>
    public class CLNumberLabel : System.Windows.Forms.Label
    {
        #region Field
        /// <summary>
        /// 前景颜色数组
        /// </summary>
        private System.Drawing.Color[] forecolors
            = new Color[] { Color.White, Color.Red, Color.White, Color.White,
                            Color.White, Color.White, Color.White, Color.White,
                            Color.White,Color.White};
        /// <summary>
        /// 背景颜色数组
        /// </summary>
        private System.Drawing.Color[] backcolors
            = new Color[] { Color.Green, Color.Yellow, Color.Red, Color.DarkBlue,
                            Color.Purple,Color.DarkCyan,Color.DarkKhaki, Color.Orange,
                            Color.DodgerBlue, Color.Magenta };

        /// <summary>
        /// 编号
        /// </summary>
        private int number;

        /// <summary>
        /// 编号
        /// </summary>
        public int Number
        {
            get { return number; }
        }

        /// <summary>
        /// 所绑定的图片名称
        /// </summary>
        public string ImageName
        {
            get { return imgName; }
        }
        /// <summary>
        /// Stays empty until SetNumber is called.
        /// </summary>
        private string imgName = string.Empty;

        /// <summary>
        /// A container created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion

        #region Construction
        /// <summary>
        /// Construction
        /// </summary>
        public CLNumberLabel()
        {
            InitializeComponent();
        }
        #endregion

        #region Function
        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, not when finalizing, and then
            // the base label's disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 按方法的说明初始化控件实例
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.BackColor = Color.Magenta;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Font = new Font("宋体", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.Size = new Size(15, 16);
            this.TextAlign = ContentAlignment.TopCenter;
        }

        /// <summary>
        /// 设置编号
        /// </summary>
        /// <param name="number">编号</param>
        /// <param name="imgName">所绑定的文件名名称</param>
        public void SetNumber(int number, string imgName)
        {
            // Passes an empty caption, so the text is only the number and AutoSize is switched
            // off.
            SetNumber(number, imgName, string.Empty);
        }

        /// <summary>
        /// 设置编号
        /// </summary>
        /// <param name="number">编号</param>
        /// <param name="imgName">所绑定的文件名名称</param>
        /// <param name="imgCaption">文件名名称简称</param>
        public void SetNumber(int number, string imgName, string imgCaption)
        {
            // Two-digit numbers and larger need a wider 25-pixel box. The size is never shrunk
            // back if a later number is smaller.
            if (number > 9)
            {
                this.Size = new Size(25, 16);
            }
            // With a caption, the label sizes itself to text such as "3:abc". Without one, the
            // fixed size stays in effect.
            this.AutoSize = imgCaption.Length > 0;
            this.Text = number.ToString() + (imgCaption.Length > 0 ? ":" + imgCaption : "");
            // Both colour arrays hold ten entries, so the last digit indexes them. For example, 12
            // gives index 2, white text on red, and 1 gives red on yellow.
            int n = number % 10;
            this.ForeColor = forecolors[n];
            this.BackColor = backcolors[n];
            this.number = number;
            this.imgName = imgName;
        }
        #endregion
    }
}
