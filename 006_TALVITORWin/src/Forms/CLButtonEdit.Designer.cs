using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using TALVITOR.Utility;
using TALVITOR.DAL.BaseItem;
using TALVITOR.Entity;
using System.Collections.Generic;
using TALVITOR.Win.Reference;

namespace TALVITOR.Win.Forms
{
	/// <summary>
	/// CLButtonEdit 的摘要说明。
	/// </summary>
    public partial class CLButtonEdit 
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;


		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region “组件设计器生成的代码”
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CLButtonEdit
            // 
            BackColor = System.Drawing.Color.Transparent;
            Name = "CLButtonEdit";
            Size = new System.Drawing.Size(245, 25);
            Load += new EventHandler(CLButtonEdit_Load);
            ResumeLayout(false);
        }
		#endregion

        #region 属性
        /// <summary>
        /// 当前文本编辑或ButtonEdit编辑的控件句柄
        /// </summary>
        [Browsable(false)]
        public BaseEdit TextEditControl
        {
            get
            {
                return _baseedit;
            }
        }

        ///   <summary>   
        ///   获取或设置文本框控件类型   
        ///   </summary>   
       
        [Description("获取或设置文本框控件类型")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(TextEditTypeEnum.TextEdit)]
        [Browsable(true)]
        public TextEditTypeEnum AsTextEditType
        {
            get
            {
                return _edittype;
            }
            set
            {
                if (_edittype != value || _baseedit == null)
                {
                    _edittype = value;
                    ChangeTextEditType();
                }
                
            }
        }

        private DataTypeEnum _datatype = DataTypeEnum.String;
        ///   <summary>   
        ///   获取或设置文本框数据类型
        ///   </summary>   
        [DefaultValue(DataTypeEnum.String)]
        [Description("获取或设置文本框数据类型")]
        [Browsable(true)]
        public DataTypeEnum DataType
        {
            get
            {
                return _datatype;
            }
            set
            {
                _datatype = value;
                if (_datatype == DataTypeEnum.String)
                {
                    _checkKeypress = false;
                    _formatType = FormatType.None;
                }
                else if(_datatype==DataTypeEnum.Numeric)
                {
                    _checkKeypress =true;
                    _allowsign = true;
                    _allowpoint = true;
                    _formatType = FormatType.Numeric;
                }
                else if (_datatype == DataTypeEnum.Integer)
                {
                    _checkKeypress = true;
                    _allowsign = true;
                    _allowpoint = false;
                    _formatType = FormatType.None;
                }
                else if (_datatype == DataTypeEnum.Double)
                {
                    _checkKeypress = true;
                    _allowsign = false;
                    _allowpoint = true;
                    _formatType = FormatType.Numeric;
                }
                else if (_datatype == DataTypeEnum.Int)
                {
                    _checkKeypress = true;
                    _allowsign = false;
                    _allowpoint = false;
                    _formatType = FormatType.None;
                }
                else 
                {
                    _checkKeypress = false;
                    _formatType = FormatType.None;
                }
                
            }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool Redraw
        {
            get
            {
                return _redraw;
            }
            set
            {
                _redraw = value;
            }
        }

        private string _formatString = string.Empty;
        ///   <summary>   
        ///   获取或设置文本框中显示格式   
        ///   </summary>   
        [DefaultValue("")]
        [Description("获取或设置一个值，该值指示文本框中显示格式")]
        public string FormatString
        {
            get
            {
                return _formatString;
            }
            set
            {
                _formatString = value;
                _txt.Properties.Mask.EditMask = _formatString;
                
                if (_formatType != FormatType.None)
                {
                    _txt.Properties.DisplayFormat.FormatString = _formatString;
                }
            }
        }

        ///   <summary>   
        ///   获取或设置文本框中显示格式的数据类型   
        ///   </summary>   
        [DefaultValue(DevExpress.Utils.FormatType.None)]
        [Description("获取或设置一个值，该值指示文本框中显示格式的数据类型")]
        public FormatType FormatType
        {
            get
            {
                return _formatType;
            }
            set
            {
                _formatType = value;
                _txt.Properties.DisplayFormat.FormatType = _formatType;
            }
        }

        ///   <summary>   
        ///   获取或设置标题显示最小宽度   
        ///   </summary>   
        [DefaultValue(0)]
        [Description("获取或设置标题显示最小宽度")]
        public int CaptionMinWidth
        {
            get
            {
                return _captionminwidth;
            }
            set
            {
                _captionminwidth = value;
            }
        }

        ///   <summary>   
        ///   获取或设置一个值，该值指示文本框是否为TAB机制最后一个控件   
        ///   </summary>  
        [DefaultValue(false)]
        [Description("获取或设置一个值，该值指示文本框是否为TAB机制最后一个控件")]
        public bool TabEnd
        {
            get
            {
                return _tabend;
            }
            set
            {
                _tabend = value;
            }
        }

        private bool _allowNull = true;
        ///   <summary>   
        ///   获取或设置一个值，该值指示文本框是否必填
        ///   </summary>   
        [DefaultValue(true)]
        [Description("获取或设置一个值，该值指示文本框是否必填")]
        [Browsable(true)]
        public bool AllowEmpty
        {
            get
            {
                return _allowNull;
            }
            set
            {
                _allowNull = value;
            }
        }

        private bool _drawMustInputFlag = true;
        ///   <summary>   
        ///   获取或设置一个值，该值指示文本框必填时，要增加必填标识
        ///   </summary>   
        [DefaultValue(true)]
        [Description("获取或设置一个值，该值指示文本框必填时，要增加必填标识")]
        public bool DrawFlagWhenNotAllowEmpty
        {
            get
            {
                return _drawMustInputFlag;
            }
            set
            {
                _drawMustInputFlag = value;
            }
        }

        private bool _useInGrid = false;
        ///   <summary>   
        ///   获取或设置一个值，该值指示文本框是否在表格中使用
        ///   </summary>   
        [Description("获取或设置一个值，该值指示文本框是否在表格中使用")]
        [Browsable(false)]
        [DefaultValue(false)]
        public bool UseInGrid
        {
            get
            {
                return _useInGrid;
            }
            set
            {
                _useInGrid = value;
            }
        }

        private bool _isModified =false;
        ///   <summary>   
        ///   获取或设置一个值，该值指示控件是否被变更过
        ///   </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [Description("获取或设置一个值，该值指示控件是否被变更过")]
        public bool IsModified
        {
            get
            {
                return _isModified;
            }
            set
            {
                _isModified = value;
            }
        }

        ///   <summary>   
        ///   获取或设置一个值，该值指示文本框中的文本是否为只读
        ///   </summary>   
        [Description("获取或设置一个值，该值指示文本框中的文本是否为只读")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return _baseedit.Properties.ReadOnly;
            }
            set
            {
                _baseedit.Properties.ReadOnly = value;
            }
        }

        
        private bool _startEditByChinese = false;
        [Browsable(false)]
        public bool StartEditByChinese
        {
            get
            {
                return _startEditByChinese;
            }
            set
            {
                _startEditByChinese = value;
            }
        }

        ///   <summary>   
        ///   获取或设置一个值，该值指示文本框中的文本是否可编辑
        ///   </summary>   
        [Description("获取或设置一个值，该值指示文本框中的文本是否可编辑")]
        [DefaultValue(true)]
        public new bool Enabled
        {
            get
            {
                return _baseedit.Enabled;
            }
            set
            {
                _baseedit.Enabled = value;
                if (value == true && base.Enabled == false)
                {
                    base.Enabled = true;
                }
            }
        }

        ///   <summary>   
        ///   获取一个值，该值指示控件是否有输入焦点
        ///   </summary>   
        [Description("获取一个值，该值指示控件是否有输入焦点")]
        [Browsable(false)]
        public override bool Focused
        {
            get
            {
                if (_useInGrid)
                {
                    return _baseedit.Focused;
                }
                else
                {
                    return _baseedit.IsEditorActive;
                }
            }
        }
     
        private string _caption = "caption";
        ///   <summary>   
        ///   获取或设置标题文本   
        ///   </summary>   
        [Description("获取或设置标题文本")]
        [DefaultValue("caption")]
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
                if (_redraw == true && CaptionChange != null)
                {
                    CaptionChange(this, new EventArgs());
                }
            }
        }

       ///   <summary>   
        ///   获取或设置文本框中的当前文本   
        ///   </summary>   
        [Description("获取或设置文本框中的当前文本")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                return _baseedit.Text;
            }
            set
            {
                if (_startEditByChinese && value.Length == 2)
                {
                    _txt.Select(_txt.Text.Length, 0);
                    return;
                }
                
                if (_useInGrid || _formatString.Length  == 0 || value.Length == 0)
                {
                    _baseedit.Text = _oldvalue = value;
                    return;
                }

                if (_formatType == FormatType.Numeric)
                {
                    if (TypeConvert.IsNumeric(value))
                    {
                        _baseedit.Text = _oldvalue = decimal.Parse(value).ToString(_formatString);
                    }
                }
                else if (_formatType==FormatType.DateTime)
                {
                    if (TypeConvert.IsDate(value))
                    {
                        _baseedit.Text = _oldvalue = DateTime.Parse(value).ToString(_formatString);
                    }
                }
                else
                {
                    _baseedit.Text = _oldvalue = value;
                }

                
            }
        }

        /// <summary>
        /// 编辑控件时返回的数据值
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public object EditValue
        {
            get
            {
                return _baseedit.EditValue;
            }
            set
            {
                _baseedit.EditValue = value;
            }
        }

        ///   <summary>   
        ///   获取一个值，该值指示控件错误提示文本
        ///   </summary>   
        [Description("获取一个值，该值指示控件错误提示文本")]
        [DefaultValue("")]
        [Browsable(false)]
        public string ErrorText
        {
            get
            {
                return _baseedit.ErrorText;
            }
            set
            {
                _baseedit.ErrorText = value;
            }
        }

        ///   <summary>   
        ///   获取一个值，该值指示控件错误提示文本
        ///   </summary>   
        [Description("获取一个值，该值指示控件错误提示文本")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool ValidateOnEnterKey
        {
            get
            {
                return _txt.Properties.ValidateOnEnterKey;
            }
            set
            {
                _txt.Properties.ValidateOnEnterKey = value;
            }
        }

        private BorderStyle _borderstyle = BorderStyle.Fixed3D;
        ///   <summary>   
        ///   获取或设置文本框控件的边框类型   
        ///   </summary>   
        [DefaultValue(BorderStyle.Fixed3D)]
        [Description("获取或设置文本框控件的边框类型")]
        public BorderStyle BorderStyle
        {
            get
            {
                return _borderstyle;
            }
            set
            {
                _borderstyle = value;
                if (_borderstyle == BorderStyle.Fixed3D)
                {
                    _baseedit.BorderStyle = BorderStyles.Default;
                }
                else
                {
                    _baseedit.BorderStyle = BorderStyles.NoBorder;
                }
            }
        }

        ///   <summary>   
        ///   获取或设置文本框控件的字体颜色   
        ///   </summary> 
        [DispId(-513)]
        [Localizable(true)]
        [Description("获取或设置文本框控件的字体颜色")]
        public virtual Color TextForeColor
        {
            get
            {
                return _baseedit.ForeColor;
            }
            set
            {
                _baseedit.ForeColor = value;
            }
        }

        ///   <summary>   
        ///   获取或设置文本框控件的背景颜色   
        ///   </summary>   
        [DispId(-501)]
        [Description("获取或设置文本框控件的背景颜色")]
        public virtual Color TextBackColor
        {
            get
            {
                return _baseedit.BackColor;
            }
            set
            {
                _baseedit.BackColor = value;
            }
        }

        ///   <summary>   
        ///   获取和设置文本框字体   
        ///   </summary> 
        [DispId(-512)]
        [Localizable(true)]
        [Description("获取和设置文本框字体")]
        public virtual System.Drawing.Font TextFont
        {
            get
            {
                return _baseedit.Font;
            }
            set
            {
                _baseedit.Font = value;
            }
        }

        [DefaultValue(HorzAlignment.Default)]
        public virtual HorzAlignment TextAlign
        {
            get
            {
                return _baseedit.Properties.Appearance.TextOptions.HAlignment;
            }
            set
            {
                _baseedit.Properties.Appearance.TextOptions.HAlignment = value;
                _baseedit.Properties.Appearance.Options.UseTextOptions = (value != HorzAlignment.Default);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ResetTextForeColor()
        {
            TextForeColor = Color.Black;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeTextForeColor()
        {
            return TextForeColor != Color.Black;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ResetTextBackColor()
        {
            TextBackColor = Color.White;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeTextBackColor()
        {
            return TextBackColor != Color.White;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ResetTextFont()
        {
            TextFont = DefaultFont;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeTextFont()
        {
            return TextFont != DefaultFont;
        }

        ///   <summary>   
        ///   获取或设置字符，该字符用于屏蔽单行文本控件中的密码字符   
        ///   </summary>   
        [DefaultValue(Char.MinValue)]
        [Description("获取或设置字符，该字符用于屏蔽单行文本控件中的密码字符")]
        public char PasswordChar
        {
            get
            {
                return _txt.Properties.PasswordChar;
            }
            set
            {
                _txt.Properties.PasswordChar = value;
            }
        }
        ///   <summary>   
        ///   获取或设置文本框中选定的文本起始点   
        ///   </summary> 
        [Description("获取或设置文本框中选定的文本起始点")]
        [Browsable(false)]
        [DefaultValue(0)]
        public int SelectionStart
        {
            get
            {
                return _txt.SelectionStart;
            }
            set
            {
                _txt.SelectionStart = value;
            }
        }

        ///   <summary>   
        ///   获取或设置文本框中选定的字符数   
        ///   </summary> 
        [Description("获取或设置文本框中选定的字符数")]
        [DefaultValue(0)]
        [Browsable(false)]
        public int SelectionLength
        {
            get
            {
                return _txt.SelectionLength;
            }
            set
            {
                _txt.SelectionLength = value;
            }
        }
        #endregion   
          
        public void SelectAll()
        {
            _txt.SelectAll();
        }



        ///   <summary>   
        ///   控件相关的文本编辑器重新生成   
        ///   </summary>   
        private void ChangeTextEditType()
        {
            if (_baseedit != null)
            {
                this._baseedit.Dispose();
                _baseedit = null;
            }

            switch (_edittype)
            {
                case TextEditTypeEnum.TextEdit:
                    _baseedit = new TextEdit();
                    break;
                case TextEditTypeEnum.ButtonEdit:
                    _baseedit = new ButtonEdit();
                    break;
                case TextEditTypeEnum.MemoEdit:
                    _baseedit = new MemoEdit();
                    break;
                case TextEditTypeEnum.CalcEdit:
                    _baseedit = new CalcEdit();
                    break;
                case TextEditTypeEnum.ColorEdit:
                    _baseedit = new ColorEdit();
                    break;
                case TextEditTypeEnum.ComboBoxEdit:
                    _baseedit = new ComboBoxEdit();
                    break;
                case TextEditTypeEnum.CheckedComboBox:
                    CheckedComboBoxEdit check=new CheckedComboBoxEdit();
                    check.Properties.SelectAllItemCaption = "(全选)";
                    _baseedit = check;
                    break;
                case TextEditTypeEnum.DateEdit:
                    DateEdit dt = new DateEdit();
                    dt.Properties.VistaDisplayMode = DefaultBoolean.True;
                    dt.Properties.DisplayFormat.FormatType = FormatType.DateTime;
                    dt.Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
                    dt.Properties.Mask.EditMask = "yyyy-MM-dd";
                    dt.Text = string.Empty;
                    ((dt as DateEdit).Controls[0] as TextBoxMaskBox).MouseWheel += new MouseEventHandler(date_MouseWheel);
                    _baseedit = dt;
                    break;
                case TextEditTypeEnum.ImageComboBoxEdit:
                    _baseedit = new ImageComboBoxEdit();
                    break;
                case TextEditTypeEnum.LookUpEdit:
                    _baseedit = new LookUpEdit();
                    break;
                case TextEditTypeEnum.FontEdit:
                    _baseedit = new FontEdit();
                    break;
                case TextEditTypeEnum.TimeEdit:
                    _baseedit = new TimeEdit();
                    _baseedit.Text = string.Empty;
                    break;
                case TextEditTypeEnum.PictureEdit:
                    PictureEdit pv = new PictureEdit();
                    pv.Text = string.Empty;
                    pv.Properties.ShowMenu = false;
                    pv.Properties.SizeMode = PictureSizeMode.Stretch;
                    _baseedit = pv;
                    break;
            }
            
            if (_edittype != TextEditTypeEnum.PictureEdit)
            {
                _txt = (TextEdit)_baseedit;
                _txt.Properties.Mask.UseMaskAsDisplayFormat = true;
            }
            
            _baseedit.Font = this.Font;
            _baseedit.Enter += new EventHandler(_txt_Enter);
            _baseedit.Validating += new System.ComponentModel.CancelEventHandler(_txt_Validating);
            _baseedit.TextChanged += new EventHandler(_txt_TextChanged);
            _baseedit.KeyUp += new KeyEventHandler(_txt_KeyUp);
            _baseedit.KeyDown += new KeyEventHandler(_txt_KeyDown);
            _baseedit.KeyPress += new KeyPressEventHandler(_txt_KeyPress);
            _baseedit.DoubleClick += new EventHandler(_txt_DoubleClick);

            if (_edittype == TextEditTypeEnum.ButtonEdit)
            {
                (_baseedit as ButtonEdit).ButtonClick += new ButtonPressedEventHandler(CLButtonEdit_ButtonClick);
                _baseedit.KeyUp += new KeyEventHandler(CLButtonEdit_KeyUp);
            }
            else if (_edittype == TextEditTypeEnum.ComboBoxEdit || _edittype == TextEditTypeEnum.ImageComboBoxEdit)
            {
                ((_baseedit as ComboBoxEdit)).SelectedIndexChanged += new EventHandler(CLButtonEdit_SelectedIndexChanged);
            }
            
            base.Controls.Add(_baseedit);

            
        }

        ///<summary>
        ///尝试结束编辑状态
        ///</summary>
        ///<param name="cancel">指示当验证失败时是否取消，和前一个动作</param>
        public virtual bool FinishEditing(bool cancel)
        {
            if (_oldvalue.Length != _baseedit.Text.Length || _oldvalue != _baseedit.Text)
            {
                CancelEventArgs e = new CancelEventArgs(cancel);
                OnValidate(e);
                if (e.Cancel == true && cancel == true)
                {
                    _baseedit.Text = _oldvalue;
                    return true;
                }
                else
                {
                    return !e.Cancel;
                }
            }
            return true;
        }

        public new bool Focus()
        {
            if (Focused)
            {
                return true;
            }
            return _baseedit.Focus();
        }

        
        /// <summary>
        /// 禁用控件可能含有的右键菜单
        /// </summary>
        public void DisableContextMenu()
        {
            if (_baseedit != null)
            {
                _baseedit.Properties.ContextMenu = new ContextMenu();
            }
        }

        #region 下拉框相关操作

        public ComboBoxItemCollection Items
        {
            get
            {
                if (_edittype == TextEditTypeEnum.ComboBoxEdit) 
                {
                    return (_baseedit as ComboBoxEdit).Properties.Items;
                }
                else if (_edittype == TextEditTypeEnum.ImageComboBoxEdit)
                {
                    return (_baseedit as ImageComboBoxEdit).Properties.Items;
                }
                return null;
            }
        }

        /// <summary>
        /// 下拉框控件选择项索引
        /// </summary>
        [Description("下拉框控件选择项索引")]
        [Browsable(false)]
        [DefaultValue(-1)]
        public int SelectedIndex
        {
            get
            {
                if (_edittype == TextEditTypeEnum.ComboBoxEdit)
                {
                    ComboBoxEdit combo = _baseedit as ComboBoxEdit;
                    if (combo.Properties.Items.Count > 0 && combo.Properties.Items[0] is ComboItem)
                    {
                        string val = combo.Text;
                        for (int i = 0; i < combo.Properties.Items.Count; i++)
                        {
                            if (((ComboItem)combo.Properties.Items[i]).ToString() == val)
                            {
                                return i;
                            }
                        }
                        return -1;
                    }
                    else
                    {
                        return (_baseedit as ComboBoxEdit).SelectedIndex;
                    }
                }
                else if (_edittype == TextEditTypeEnum.ImageComboBoxEdit)
                {
                    return (_baseedit as ImageComboBoxEdit).SelectedIndex;
                }
                return -1;
            }
            set
            {
                if (_edittype == TextEditTypeEnum.ComboBoxEdit)
                {
                    ComboBoxEdit combo = _baseedit as ComboBoxEdit;
                    if (combo.Properties.Items.Count > 0 && combo.Properties.Items[0] is ComboItem)
                    {
                        if (value == -1)
                        {
                            combo.Text = string.Empty;
                        }
                        else 
                        {
                            combo.EditValue = combo.Properties.Items[value];
                            
                        }
                    }
                    else
                    {
                        combo.SelectedIndex = value;
                    }
                }
                else if (_edittype == TextEditTypeEnum.ImageComboBoxEdit)
                {
                    (_baseedit as ImageComboBoxEdit).SelectedIndex = value;
                }
            }
        }

        /// <summary>
        /// 下拉框控件选择值
        /// </summary>
        [Description("下拉框控件选择值")]
        [DefaultValue(-1)]
        [Browsable(false)]
        public object SelectedItem
        {
            get
            {
                if (_edittype == TextEditTypeEnum.ComboBoxEdit)
                {
                    ComboBoxEdit combo = _baseedit as ComboBoxEdit;
                    if (combo.Properties.Items.Count > 0 && combo.Properties.Items[0] is ComboItem)
                    {
                        return combo.EditValue;
                    }
                    else
                    {
                        return (_baseedit as ComboBoxEdit).SelectedItem;
                    }
                    
                }
                else if (_edittype == TextEditTypeEnum.ImageComboBoxEdit)
                {
                    return (_baseedit as ImageComboBoxEdit).SelectedItem;
                }
                return null;
            }
            set
            {
                if (_edittype == TextEditTypeEnum.ComboBoxEdit)
                {
                    ComboBoxEdit combo = _baseedit as ComboBoxEdit;
                    if (combo.Properties.Items.Count > 0 && combo.Properties.Items[0] is ComboItem)
                    {
                        combo.EditValue = value;
                    }
                    else
                    {
                        combo.SelectedItem = value;
                    }

                    (_baseedit as ComboBoxEdit).SelectedItem = value;
                }
                else if (_edittype == TextEditTypeEnum.ImageComboBoxEdit)
                {
                    (_baseedit as ImageComboBoxEdit).SelectedItem = value;
                }
            }
        }

        public ImageComboBoxItemCollection ImageItems
        {
            get
            {
                if (_edittype == TextEditTypeEnum.ImageComboBoxEdit)
                {
                    return (_baseedit as ImageComboBoxEdit).Properties.Items;
                }
                return null;
            }
        }

        public CheckedListBoxItemCollection CheckedItems
        {
            get
            {
                if (_edittype == TextEditTypeEnum.CheckedComboBox)
                {
                    return (_baseedit as CheckedComboBoxEdit).Properties.Items;
                }
                return null;
            }
        }

        public void SelectComboItem(string comboKey)
        {
            if (_edittype == TextEditTypeEnum.ComboBoxEdit)
            {
                ComboBoxEdit combo = _baseedit as ComboBoxEdit;
                if (combo.Properties.Items.Count > 0 && combo.Properties.Items[0] is ComboItem)
                {
                    foreach (ComboItem item in combo.Properties.Items)
                    {
                        if (item.ItemCode == comboKey)
                        {
                            combo.EditValue = item;
                            return;
                        }
                    }
                    combo.Text = string.Empty;
                }
                else
                {
                    comboKey = "[" + comboKey + "]";
                    foreach (object item in combo.Properties.Items)
                    {
                        if (item.ToString().StartsWith(comboKey))
                        {
                            combo.SelectedItem = item;
                            return;
                        }
                    }
                    combo.SelectedIndex = -1;
                }
            }
        }

        #endregion

        #region "Combo类型处理"

        ///<summary>
        ///获取combo中的编码值
        ///</summary>
        ///<param name="comboString">包含编码的字符</param>
        public string GetKeyFromComboItem(string comboString)
        {
            int p = comboString.IndexOf("]");
            if (p > 0)
            {
                return comboString.Substring(1, p - 1);
            }
            return string.Empty;
        }

        ///<summary>
        ///获取控件中当前编码值
        ///</summary>
        public string GetKeyFromComboItem()
        {
            string comboString = _baseedit.Text;
            int p = comboString.IndexOf("]");
            if (p > 0)
            {
                return comboString.Substring(1, p - 1);
            }
            return string.Empty;
        }

        ///<summary>
        ///获取combo中的名称值
        ///</summary>
        public string GetNameFromComboItem(string comboString)
        {
            int p = comboString.IndexOf("]");
            if (p > 0)
            {
                return comboString.Substring(p + 1);
            }
            return string.Empty;
        }

        ///<summary>
        ///获取控件中当前名称值
        ///</summary>
        public string GetNameFromComboItem()
        {
            string comboString = _baseedit.Text;
            int p = comboString.IndexOf("]");
            if (p > 0)
            {
                return comboString.Substring(p+1);
            }
            return string.Empty;
        }

        ///<summary>
        ///设置下拉框的选项
        ///</summary>
        ///<param name="aryString">[1]正式|[2]临时</param>
        public void AddComboItems(string aryString)
        {
            if (AsTextEditType != TextEditTypeEnum.ComboBoxEdit) 
            {
                AsTextEditType = TextEditTypeEnum.ComboBoxEdit;   
            }

            if (aryString.StartsWith("|"))
            {
                aryString = aryString.Substring(1);
                TextEditStyle = TextEditStyles.Standard;
            }
            else
            {
                TextEditStyle = TextEditStyles.HideTextEditor;
            }
            if (Items.Count > 0)
            {
                Items.Clear();
            }
            Items.AddRange(aryString.Split('|'));
        }
        #endregion

        #region 通用字符型处理
        /// <summary>
        /// 在字符前加一个减号
        /// </summary>
        public void AddMinusFlag()
        {
            if (_txt.Text.StartsWith("-") == false)
            {
                textChangeByCode = true;
                try
                {
                    int i = _txt.SelectionStart;
                    _txt.Text = "-" + _txt.Text;
                    _txt.Refresh();
                    _txt.SelectionStart = i + 2;
                }
                catch
                {
                    throw;
                }
                finally
                {
                    textChangeByCode = false;
                }
            }
        }
        #endregion

        #region "增加按钮"

        ///<summary>
        ///按钮形式的控件部分
        ///</summary>
        [Browsable(true)]
        [Description("含按钮的控件文本窗体编辑模式")]
        [DefaultValue(TextEditStyles.Standard)]
        public TextEditStyles TextEditStyle
        {
            get
            {
                if(_baseedit is ButtonEdit)
                {
                    return (_baseedit as ButtonEdit).Properties.TextEditStyle;
                }
                else 
                {
                    return TextEditStyles.Standard;
                }
            }
            set
            {
                if(_baseedit is ButtonEdit)
                {
                    (_baseedit as ButtonEdit).Properties.TextEditStyle = value;
                }
            }
        }

        [Browsable(false)]
        [Description("含按钮的控件文本控件的按钮集合")]
        public EditorButtonCollection Buttons
        {
            get
            {
                if (_baseedit is ButtonEdit)
                {
                    return (_baseedit as ButtonEdit).Properties.Buttons;
                }
                else
                {
                    return null;
                }
            }
        }

        public void AddButton(ButtonPredefines kind)
        {
            if (_baseedit is ButtonEdit)
            {
                EditorButton but = new EditorButton(kind);
                (_baseedit as ButtonEdit).Properties.Buttons.Add(but);
            }
        }



        private string _referenceCode = string.Empty;
        ///<summary>
        ///参照的编码系统中一档案编码
        ///</summary>
        [DefaultValue("")]
        [Description("参照系统已经定义了的参照档案")]
        public string ReferenceCode
        {
            get
            {
                return _referenceCode;
            }
            set
            {
                _referenceCode = value;
            }
        }

        private string _referenceFilterSql = string.Empty;
        ///<summary>
        ///参照的编码系统的过滤语句
        ///</summary>
        [Description("参照档案的条件语句")]
        [DefaultValue("")]
        public string ReferenceFilterSql
        {
            get
            {
                return _referenceFilterSql;
            }
            set
            {
                _referenceFilterSql = value;
            }
        }

        private string _referenceDispCol = string.Empty;
        ///<summary>
        ///文本框中显示的列名
        ///</summary>
        [Description("参照档案的显示的列对象")]
        [DefaultValue("")]
        public string ReferenceDisplayColName
        {
            get
            {
                return _referenceDispCol;
            }
            set
            {
                _referenceDispCol = value;
            }
        }

        private bool _refrencefilterStopItem = false;
        ///<summary>
        ///参照档案是否筛选停用项目
        ///</summary>
        [DefaultValue(false)]
        [Description("参照档案是否筛选停用项目")]
        public bool ReferenceFilterStopItem
        {
            get
            {
                return _refrencefilterStopItem;
            }
            set
            {
                _refrencefilterStopItem = value;
            }
        }

        private bool _referenceRefreshWhenShowForm = false;
        ///<summary>
        ///参照档案每次打开是否都实时更新
        ///</summary>
        [DefaultValue(false)]
        [Description("参照档案每次打开是否都实时更新")]
        public bool ReferenceRefreshWhenShowForm
        {
            get
            {
                return _referenceRefreshWhenShowForm;
            }
            set
            {
                _referenceRefreshWhenShowForm = value;
            }
        }

        private bool _referencemulti = false;
        ///<summary>
        ///参照的档案是否可选择一个以上
        ///</summary>
        [DefaultValue(false)]
        [Description("是否允许参照多个对象")]
        public bool AllowReferenceMulti
        {
            get
            {
                return _referencemulti;
            }
            set
            {
                _referencemulti = value;
                if (_frmReference != null)
                {
                    _frmReference.MultiSelect = _referencemulti;
                }
            }
        }

        private bool _allowInputWhenReferenceFault = false;
        [DefaultValue(false)]
        [Description("当参照失败时，录入的值是否依然保留")]
        public bool AllowInputWhenReferenceFault
        {
            get
            {
                return _allowInputWhenReferenceFault;
            }
            set
            {
                _allowInputWhenReferenceFault = value;
            }
        }

        frmReferenceBaseItem _frmReference = null;
        public event EventHandler ReferenceBaseItem;
        public event EventHandler AfterReference;
        public event EventHandler BeforeReference;
        ///<summary>
        ///参照档案编辑事件激活前，提供用户或应用程序更改的机会
        ///</summary>
        public event CancelEventHandler EditReferencedBaseItem;


        protected virtual void OnEditReferencedBaseItem(CancelEventArgs e)
        {
            if (EditReferencedBaseItem != null)
            {
                EditReferencedBaseItem(this, e);
            }
        }

        private string _keyvalue =string.Empty;
        ///<summary>
        ///参照档案读取成功后的关键字段值
        ///</summary>
        [Browsable(false)]
        [Description("参照档案读取成功后的关键字段值")]
        [DefaultValue("")]
        public string KeyValue
        {
            get
            {
                return _keyvalue;
            }
            set
            {
                _keyvalue = value;
            }
        }

        //根据文本框传入的关键字，从参照档案中选择
        public void PerformReferenceBaseItem(string referenceItemValue)
        {
            if (_referenceCode.Length > 0)
            {
                if (referenceItemValue.Length == 0)
                {
                    _baseedit.Text = string.Empty;
                    _keyvalue = string.Empty;
                    _baseedit.Tag = string.Empty;
                    if (AfterReference != null)
                    {
                        AfterReference(this, new EventArgs());
                    }

                    if (ValidateTextChanged != null)
                    {
                        ValidateTextChanged(this, new CancelEventArgs());
                    }
                }
                else
                {
                    ReferenceBaseItemByValue(false, referenceItemValue);
                }
            }

            if (ValidateTextChanged != null)
            {
                ValidateTextChanged(this, new CancelEventArgs());
            }

        }

        protected virtual void OnReferenceBaseItem(EventArgs e)
        {
            if (_referenceCode.Length > 0)
            {
                ReferenceBaseItemByForm();
            }

            if (ReferenceBaseItem != null)
            {
                ReferenceBaseItem(this, e);
            }
        }


        //根据参照编码参照
        private bool ReferenceBaseItemByValue()
        {
            return ReferenceBaseItemByValue(true, string.Empty);
        }

        //根据参照编码参照
        private bool ReferenceBaseItemByValue(bool referencebyUser)
        {
            return ReferenceBaseItemByValue(referencebyUser, string.Empty);
        }


        //根据参照编码参照
        private bool ReferenceBaseItemByValue(bool referencebyUser, string referenceValue)
        {
            if (BeforeReference != null)
            {
                BeforeReference(this, new EventArgs());
            }
            if (referenceValue.Length == 0)
            {
                referenceValue = _baseedit.Text;
            }

            try
            {

                if (referenceValue.Length == 0)
                {
                    _keyvalue = string.Empty;
                    _baseedit.Tag = string.Empty;
                    if (AfterReference != null)
                    {
                        AfterReference(this, new EventArgs());
                    }

                    if (ValidateTextChanged != null)
                    {
                        ValidateTextChanged(this, new CancelEventArgs());
                    }
                    return true;
                }
                if (rf == null || rf.ReferenceCode != _referenceCode)
                {
                    rf = new ReferenceBaseItem( _referenceCode);
                }

                //多个对象参照
                if (_referencemulti && referenceValue.IndexOf(',') != -1)
                {
                    string[] ary = referenceValue.Split(',');
                    StringBuilder sbkey = new StringBuilder();
                    StringBuilder sbtext = new StringBuilder();
                    foreach (string s in ary)
                    {
                        string s1 =s.Trim();
                        if (sbtext.Length > 0)
                        {
                            sbtext.Append(",");
                            sbkey.Append(",");
                        }

                        if (s1.Length == 0)
                        {
                            continue;
                        }

                        DataTable dt = rf.ReferenceBaseItemByValue(s1, _referenceFilterSql);
                        if (dt.Rows.Count >= 1)
                        {
                            if (_referenceDispCol.Length == 0)
                            {
                                sbtext.Append(TypeConvert.ToString(dt.Rows[0][1]));
                            }
                            else
                            {
                                sbtext.Append(TypeConvert.ToString(dt.Rows[0][_referenceDispCol]));
                            }
                            sbkey.Append(dt.Rows[0][0].ToString());
                        }
                        else //没有找到对应档案，默认是文本类型的编码
                        {
                            sbkey.Append(s1);
                            sbtext.Append(s1);
                            
                        }
                    }

                    _keyvalue = sbkey.ToString();
                    _oldvalue = _baseedit.Text = sbtext.ToString();

                    if (AfterReference != null)
                    {
                        AfterReference(this, new EventArgs());
                    }

                    if (ValidateTextChanged != null)
                    {
                        ValidateTextChanged(this, new CancelEventArgs());
                    }

                }
                else
                {
                    DataTable dt = rf.ReferenceBaseItemByValue(referenceValue, _referenceFilterSql);
                    if (dt.Rows.Count == 0)
                    {
                        if (_allowInputWhenReferenceFault)
                        {
                            _keyvalue = string.Empty;
                            _oldvalue = _baseedit.Text;
                            if (AfterReference != null)
                            {
                                AfterReference(this, new EventArgs());
                            }

                            if (ValidateTextChanged != null)
                            {
                                ValidateTextChanged(this, new CancelEventArgs());
                            }
                            return true;
                        }

                        
                        if (referencebyUser==true)
                        {
                            MsgBox.ShowErrorMessage("找不到对应的编码档案:" + _baseedit.Text, "编码参照");
                        }
                        return false;
                    }

                    if (dt.Rows.Count == 1)
                    {
                        _keyvalue = dt.Rows[0][0].ToString();
                        if (_referenceDispCol.Length == 0)
                        {
                            _oldvalue = _baseedit.Text = TypeConvert.ToString(dt.Rows[0][1]);
                        }
                        else
                        {
                            _oldvalue = _baseedit.Text = TypeConvert.ToString(dt.Rows[0][_referenceDispCol]);
                        }

                        if (AfterReference != null)
                        {
                            AfterReference(this, new EventArgs());
                        }

                        if (ValidateTextChanged != null)
                        {
                            ValidateTextChanged(this, new CancelEventArgs());
                        }
                    }
                    else
                    {
                        //需要参照弹出框
                        if (referencebyUser==true)
                        {
                            if (_frmReference == null || _frmReference.ReferenctCode != _referenceCode)
                            {
                                if (_frmReference != null)
                                {
                                    _frmReference.Dispose();
                                }

                                _frmReference = new frmReferenceBaseItem(_referenceCode, _referenceFilterSql, "%" + referenceValue + "%",_refrencefilterStopItem);
                                if (_referencemulti == true)
                                {
                                    _frmReference.MultiSelect = true;
                                }

                                if (EditReferencedBaseItem != null)
                                {
                                    _frmReference.EditingRefItem += new CancelEventHandler(this.EditReferencedBaseItem);
                                }
                            }
                            else
                            {
                                _frmReference.RefreshData(_referenceFilterSql, "%" + referenceValue + "%");
                            }

                            if (_frmReference.ShowDialog() == DialogResult.OK)
                            {
                                if (_referencemulti == false)
                                {
                                    _keyvalue = _frmReference.SelectedValueOfPrimary;
                                    if (_referenceDispCol.Length == 0)
                                    {
                                        _oldvalue = _baseedit.Text = _frmReference.SelectedValueOfDisp1;
                                    }
                                    else
                                    {
                                        _oldvalue = _baseedit.Text = _frmReference.GetSelectedValue(_referenceDispCol);
                                    }
                                }
                                else //多行参照，将选择项以逗号分隔，赋给文本框
                                {
                                    List<string> keys = _frmReference.SelectedListValueOfPrimary;
                                    List<string> dcols = _referenceDispCol.Length == 0 ? _frmReference.GetSelectValueList(_frmReference.ReferenceBaseItem.DispCol1) : _frmReference.GetSelectValueList(_referenceDispCol);

                                    StringBuilder sbkey = new StringBuilder();
                                    StringBuilder sbtext = new StringBuilder();
                                    for (int i = 0; i < keys.Count; i++)
                                    {
                                        if (sbkey.Length > 0)
                                        {
                                            sbkey.Append(",");
                                            sbtext.Append(",");
                                        }
                                        sbkey.Append(keys[i]);
                                        sbtext.Append(dcols[i]);
                                    }
                                    _keyvalue = sbkey.ToString();
                                    _oldvalue = _baseedit.Text = sbtext.ToString();
                                }
                                if (AfterReference != null)
                                {
                                    AfterReference(this, new EventArgs());
                                }

                                if (ValidateTextChanged != null)
                                {
                                    ValidateTextChanged(this, new CancelEventArgs());
                                }
                            }
                            else
                            {
                                if (_allowInputWhenReferenceFault)
                                {
                                    _keyvalue = string.Empty;
                                    _oldvalue = _baseedit.Text;
                                    if (AfterReference != null)
                                    {
                                        AfterReference(this, new EventArgs());
                                    }

                                    if (ValidateTextChanged != null)
                                    {
                                        ValidateTextChanged(this, new CancelEventArgs());
                                    }
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                

            }
            catch (Exception e)
            {
                if(referencebyUser==true)
                {
                    MsgBox.ShowErrorMessage(e.Message, "编码参照");
                }
                return false;
            }

            return true;
        }

        
        //参照档案编码
        private void ReferenceBaseItemByForm()
        {
            if (BeforeReference != null)
            {
                BeforeReference(this, new EventArgs());
            }

            try
            {
               
                if (_frmReference == null || _frmReference.ReferenctCode != _referenceCode)
                {
                    if (_frmReference != null)
                    {
                        _frmReference.Dispose();
                    }

                    _frmReference = new frmReferenceBaseItem( _referenceCode, _referenceFilterSql, string.Empty,_refrencefilterStopItem);
                    if (_referencemulti == true)
                    {
                        _frmReference.MultiSelect = true;
                    }

                    if (EditReferencedBaseItem != null)
                    {
                        _frmReference.EditingRefItem += new CancelEventHandler(this.EditReferencedBaseItem);
                    }

                }
                else
                {
                    _frmReference.RefreshData(_referenceFilterSql, string.Empty, _referenceRefreshWhenShowForm);
                }
            }
            catch (Exception e)
            {
                MsgBox.ShowErrorMessage(e.Message, "参照");
                return;
                
            }

            if (_frmReference.ShowDialog() == DialogResult.OK)
            {
                if (_referencemulti == false)
                {
                    _keyvalue = _frmReference.SelectedValueOfPrimary;
                    if (_referenceDispCol.Length == 0)
                    {
                        _oldvalue = _baseedit.Text = _frmReference.SelectedValueOfDisp1;
                    }
                    else
                    {
                        _oldvalue = _baseedit.Text = _frmReference.GetSelectedValue(_referenceDispCol);
                    }
                }
                else //多行参照，将选择项以逗号分隔，赋给文本框
                {
                    List<string> keys = _frmReference.SelectedListValueOfPrimary;
                    List<string> dcols = _referenceDispCol.Length == 0 ? _frmReference.GetSelectValueList(_frmReference.ReferenceBaseItem.DispCol1) : _frmReference.GetSelectValueList(_referenceDispCol);

                    StringBuilder sbkey = new StringBuilder();
                    StringBuilder sbtext = new StringBuilder();
                    for (int i = 0; i < keys.Count; i++)
                    {
                        if (sbkey.Length > 0)
                        {
                            sbkey.Append(",");
                            sbtext.Append(",");
                        }
                        sbkey.Append(keys[i]);
                        sbtext.Append(dcols[i]);
                    }
                    _keyvalue = sbkey.ToString();
                    _oldvalue = _baseedit.Text = sbtext.ToString();
                }

                if (AfterReference != null)
                {
                    AfterReference(this, new EventArgs());
                }

                if (ValidateTextChanged != null)
                {
                    ValidateTextChanged(this, new CancelEventArgs());
                }
            }
        } 
        #endregion
    }
}
