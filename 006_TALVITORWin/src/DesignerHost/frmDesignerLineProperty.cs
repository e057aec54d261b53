/*
 * Implements a dialog for editing a line or arrow control's position, size, colour and arrow
 * settings. One constructor builds a new control from a type, and the other wraps an existing one.
 * Both then call init to copy the control's values into the editors. Pressing the confirm button
 * writes the editor values straight back onto the same control. The caller then reads the control
 * through CurrentControl.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.DesignerHost
{
    public partial class frmDesignerLineProperty : CLForm
    {

        #region 窗体外引用属性

        /// <summary>
        /// Either a newly built control or the caller's own control; btnEnter_Click writes its
        /// changes directly onto this object.
        /// </summary>
        private Control _control;
        public Control CurrentControl
        {
            get { return _control; }
        }

        #endregion

        /// <summary>
        /// 以下两个构造必须存在一个，其主要用于窗体类中
        /// 用于创建新对象。
        /// </summary>
        public frmDesignerLineProperty(Type type)
        {
            InitializeComponent();
            // Any type other than CLArrow produces a CLLine, for example a 100 by 4 LightSteelBlue
            // line.
            if (type == typeof(CLArrow))
            {
                this._control = new CLArrow();
                (this._control as CLArrow).LineWidth = 4;
                (this._control as CLArrow).Appearance.ForeColor = Color.LightSteelBlue;
            }
            else
            {
                this._control = new CLLine();
                this._control.Width = 100;
                this._control.Height = 4;
                this._control.ForeColor = Color.LightSteelBlue;
            }
            this._control.Top = 50;
            this._control.Left = 50;
            this.init();
        }

        /// <summary>
        /// 以下两个构造必须存在一个，其主要用于窗体类中
        /// 用于修改已对象对象。
        /// </summary>
        public frmDesignerLineProperty(Control ctl)
        {
            InitializeComponent();
            this._control = ctl;
            this.init();
        }

        /// <summary>
        /// Must run after InitializeComponent and after _control is assigned, because it reads the
        /// control into the editors.
        /// </summary>
        private void init()
        {
            txtLeft.Text = this._control.Left.ToString();
            txtTop.Text = this._control.Top.ToString();
            txtHeight.Text = this._control.Height.ToString();
            txtWidth.Text = this._control.Width.ToString();

            txtColor.EditValue = this._control.ForeColor; 

            // Plain lines have no arrow direction or separate line width, so those editors are
            // hidden and the arrow setup is skipped.
            if(this._control is CLLine)
            {
                txtArrowDirect.Visible = false;
                txtLineWidth.Visible = false;
                return;
            }

            if (this._control is CLArrow)
            {
                // The order of these items must match ArrowDirectEnum's numeric values, because
                // the selected index is cast directly to and from the enum; a value of 2 selects
                // the third item.
                txtArrowDirect.Items.AddRange(new object[] { "右边", "左边", "下方", "上方", "右下", "右上", "左下", "左上" });
                CLArrow c = this._control as CLArrow;
                
                txtArrowDirect.SelectedIndex = (int)c.ArrowDirect;

                txtLineWidth.Text = c.LineWidth.ToString();
            }
        }

        #region 事件处理

        /// <summary>
        /// 确定并关闭窗口
        /// </summary>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            this._control.Left = TypeConvert.ToInt(txtLeft.Text);
            this._control.Top = TypeConvert.ToInt(txtTop.Text);
            this._control.Width = TypeConvert.ToInt(txtWidth.Text);
            this._control.Height = TypeConvert.ToInt(txtHeight.Text);
            this._control.ForeColor = (System.Drawing.Color)txtColor.EditValue;
            this._control.BackColor = Color.Transparent;

            if (this._control is CLArrow)
            {
                CLArrow c = this._control as CLArrow;

                c.ArrowDirect = (ArrowDirectEnum)txtArrowDirect.SelectedIndex;
                // The second argument, 4, is the same width a new arrow starts with.
                c.LineWidth = TypeConvert.ToInt(txtLineWidth.Text, 4);
            }

            // Setting OK lets the caller tell a confirmed edit from Cancel, whose button closes
            // the dialog without writing anything to the control.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion
    }
}
