/*
 * Workflow property dialog for creating or editing a flow's name, display order, stop flag and
 * scope: general (optionally tied to a module), role, or user. The constructor fills the module,
 * user and role combo lists, then either proposes the next display order or loads the flow's first
 * main row. The radio group toggles which scope selector is visible. On confirm, the chosen
 * scope's key is stored in private fields, which callers read back through the public properties
 * after the dialog returns OK.
 */
using System;
using System.Data;
using System.Drawing;
using DevExpress.XtraEditors;
using TALVITOR.Utility;
using TALVITOR.Win;
using TALVITOR.Win.Forms;
using TALVITOR.DAL.Designer;
using TALVITOR.DAL.User;
using TALVITOR.DAL.Sys;

namespace TALVITOR.Win.DesignerWorkFlow
{
	public class frmWorkFlowProperty : TALVITOR.Win.Forms.CLForm
	{
		#region 设计器产生
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
			this.txtShowOrder = new TALVITOR.Win.Forms.CLButtonEdit();
			this.chkStop = new TALVITOR.Win.Forms.CLCheckBox();
			this.txtUser = new TALVITOR.Win.Forms.CLButtonEdit();
			this.txtRole = new TALVITOR.Win.Forms.CLButtonEdit();
			this.txtSub = new TALVITOR.Win.Forms.CLButtonEdit();
			this.rbStyle = new TALVITOR.Win.Forms.CLRadioGroup();
			this.txtFlowName = new TALVITOR.Win.Forms.CLButtonEdit();
			this.btnEnter = new TALVITOR.Win.Forms.CLButton();
			this.btnCancel = new TALVITOR.Win.Forms.CLButton();
			((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
			this.clGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkStop.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbStyle.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// clGroupBox1
			// 
			this.clGroupBox1.Controls.Add(this.txtShowOrder);
			this.clGroupBox1.Controls.Add(this.chkStop);
			this.clGroupBox1.Controls.Add(this.txtSub);
			this.clGroupBox1.Controls.Add(this.rbStyle);
			this.clGroupBox1.Controls.Add(this.txtFlowName);
			this.clGroupBox1.Controls.Add(this.txtUser);
			this.clGroupBox1.Controls.Add(this.txtRole);
			this.clGroupBox1.Location = new System.Drawing.Point(10, 8);
			this.clGroupBox1.Name = "clGroupBox1";
			this.clGroupBox1.Size = new System.Drawing.Size(318, 181);
			this.clGroupBox1.TabIndex = 0;
			this.clGroupBox1.Text = "流程信息";
			// 
			// txtShowOrder
			// 
			this.txtShowOrder.BackColor = System.Drawing.Color.Transparent;
			this.txtShowOrder.Caption = "显示顺序";
			this.txtShowOrder.DataType = TALVITOR.Entity.DataTypeEnum.Int;
			this.txtShowOrder.EditValue = "";
			this.txtShowOrder.Location = new System.Drawing.Point(28, 63);
			this.txtShowOrder.Name = "txtShowOrder";
			this.txtShowOrder.SelectedItem = null;
			this.txtShowOrder.Size = new System.Drawing.Size(131, 20);
			this.txtShowOrder.TabIndex = 1;
			// 
			// chkStop
			// 
			this.chkStop.Location = new System.Drawing.Point(197, 64);
			this.chkStop.Name = "chkStop";
			this.chkStop.Properties.Caption = "是否停用";
			this.chkStop.Size = new System.Drawing.Size(90, 19);
			this.chkStop.TabIndex = 2;
			// 
			// txtUser
			// 
			this.txtUser.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
			this.txtUser.BackColor = System.Drawing.Color.Transparent;
			this.txtUser.Caption = "使用用户";
			this.txtUser.Location = new System.Drawing.Point(28, 148);
			this.txtUser.Name = "txtUser";
			this.txtUser.SelectedItem = null;
			this.txtUser.Size = new System.Drawing.Size(259, 20);
			this.txtUser.TabIndex = 4;
			this.txtUser.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.txtUser.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.txtUser.Visible = false;
			// 
			// txtRole
			// 
			this.txtRole.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
			this.txtRole.BackColor = System.Drawing.Color.Transparent;
			this.txtRole.Caption = "使用角色";
			this.txtRole.Location = new System.Drawing.Point(28, 148);
			this.txtRole.Name = "txtRole";
			this.txtRole.SelectedItem = null;
			this.txtRole.Size = new System.Drawing.Size(259, 20);
			this.txtRole.TabIndex = 3;
			this.txtRole.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.txtRole.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.txtRole.Visible = false;
			// 
			// txtSub
			// 
			this.txtSub.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
			this.txtSub.BackColor = System.Drawing.Color.Transparent;
			this.txtSub.Caption = "受控模块";
			this.txtSub.Location = new System.Drawing.Point(28, 148);
			this.txtSub.Name = "txtSub";
			this.txtSub.SelectedItem = null;
			this.txtSub.Size = new System.Drawing.Size(259, 20);
			this.txtSub.TabIndex = 2;
			this.txtSub.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.txtSub.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			// 
			// rbStyle
			// 
			this.rbStyle.Location = new System.Drawing.Point(27, 98);
			this.rbStyle.Name = "rbStyle";
			this.rbStyle.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "通用流程"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "角色流程"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "用户流程")});
			this.rbStyle.Size = new System.Drawing.Size(260, 35);
			this.rbStyle.TabIndex = 3;
            this.rbStyle.SelectedIndexChanged += new System.EventHandler(this.rbStyle_SelectedIndexChanged);
			// 
			// txtFlowName
			// 
			this.txtFlowName.BackColor = System.Drawing.Color.Transparent;
			this.txtFlowName.Caption = "流程名称";
			this.txtFlowName.EditValue = "";
			this.txtFlowName.Location = new System.Drawing.Point(27, 38);
			this.txtFlowName.Name = "txtFlowName";
			this.txtFlowName.SelectedItem = null;
			this.txtFlowName.Size = new System.Drawing.Size(260, 20);
			this.txtFlowName.TabIndex = 0;
			// 
			// btnEnter
			// 
			this.btnEnter.Location = new System.Drawing.Point(74, 195);
			this.btnEnter.Name = "btnEnter";
			this.btnEnter.Size = new System.Drawing.Size(77, 27);
			this.btnEnter.TabIndex = 1;
			this.btnEnter.Text = "确认(&E)";
			this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(180, 195);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 27);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "返回(&C)";
			// 
			// frmWorkFlowProperty
			// 
			this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.Appearance.Options.UseFont = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(339, 231);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnEnter);
			this.Controls.Add(this.clGroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmWorkFlowProperty";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "流程设置";
			((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
			this.clGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkStop.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbStyle.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButtonEdit txtFlowName;
        private TALVITOR.Win.Forms.CLButtonEdit txtRole;
        private TALVITOR.Win.Forms.CLButtonEdit txtSub;
        private TALVITOR.Win.Forms.CLRadioGroup rbStyle;
        private TALVITOR.Win.Forms.CLButtonEdit txtUser;
        private TALVITOR.Win.Forms.CLCheckBox chkStop;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButtonEdit txtShowOrder;

		#region 代码持有变量
		/// <summary>
		/// Returns the raw text, untrimmed, although the confirm check trims it.
		/// </summary>
		public string FlowName
		{
			get
			{
				return this.txtFlowName.Text;
			}
		}
		/// <summary>
		/// 模块编码
		/// </summary>
		private string _subId = string.Empty;
		public string SubId
		{
			get
			{
				return _subId;
			}
		}
		/// <summary>
		/// 用户编码
		/// </summary>
		private int _userId = 0;
		public int UserId
		{
			get
			{
				return _userId;
			}
		}
		/// <summary>
		/// 角色编码
		/// </summary>
		private string _roleCode = string.Empty;
		public string RoleCode
		{
			get
			{
				return _roleCode;
			}
		}
		/// <summary>
		/// The checkbox is hidden for new flows and starts unchecked, so a new flow reports false.
		/// </summary>
		public bool StopFlag
		{
			get
			{
				return this.chkStop.Checked;
			}
		}
		public int ShowOrderIndex
		{
			get
			{
				// Parsed again from the text box on every read.
				return TypeConvert.ToInt(this.txtShowOrder.Text);
			}
		}
		#endregion

		#region 载入流程信息
        public frmWorkFlowProperty(TALVITOR.DAL.Designer.WorkFlow dalFlow,bool addNew )
		{
			InitializeComponent();

			try
			{
				// Editing needs a loaded flow. The exception is caught below, so the form is still
				// built and shown with an error message.
				if (!addNew && dalFlow.TblMain.Rows.Count == 0)
				{
					throw new Exception("请先打开流程！");
				}
				DataTable tblData;
				if (dalFlow.FlowType != Entity.WorkFlowType.MY_DESKTOP)
				{
					#region 载入可用模块
					DAL.Sys.MenuItem dalModule = new DAL.Sys.MenuItem();
					tblData = dalModule.LoadModule(false);
					// A leading empty item lets a general flow be saved with no module.
					this.txtSub.Items.Add("");
					foreach (DataRow dr in tblData.Rows)
					{
						// Each item puts the key in brackets before the name, and that key is what
						// SelectComboItem is given later.
						this.txtSub.Items.Add("[" + dr["cmenuid"].ToString() + "]" + dr["cmenuname"].ToString());
					}
					#endregion
				}
				else
				{
					// Desktop flows have no style or module choice, so the module list stays unloaded.
					this.rbStyle.Visible = false;
					this.txtSub.Visible = false;
				}
				// Both kinds of flow load the user and role lists, so an existing owner can be shown and kept.
				#region 载入用户和角色数据
				DAL.User.UserInfo dalUser = new TALVITOR.DAL.User.UserInfo();
				tblData = dalUser.LoadUsers(true);
				foreach (DataRow dr in tblData.Rows)
				{
					this.txtUser.Items.Add("[" + dr["iuserid"].ToString() + "]" + dr["cusername"].ToString());
				}
				tblData = dalUser.LoadRoles();
				foreach (DataRow dr in tblData.Rows)
				{
					this.txtRole.Items.Add("[" + dr["crolecode"].ToString() + "]" + dr["crolename"].ToString());
				}
				#endregion

				if (addNew)
				{
					this.Text = "新增流程";
					this.chkStop.Visible = false;
                    // A new flow goes one past the current maximum, so a maximum of 4 proposes 5.
                    this.txtShowOrder.Text = (dalFlow.GetMaxShowIndex() + 1).ToString();
				}
				else
				{
					DataRow dr = dalFlow.TblMain.Rows[0];
					this.txtFlowName.Text = dr["cflowname"].ToString();
                    this.txtShowOrder.Text = TypeConvert.ToInt(dr["iindex"]).ToString();
					this.chkStop.Checked = TypeConvert.ToBool(dr["bstopflag"]);
					int iUserId = TypeConvert.ToInt(dr["iuserid"]);
					string cRoleCode = TypeConvert.ToString(dr["crolecode"]);
					// The user is tested first, so a row with both a user id and a role code opens
					// as a user flow.
					if (iUserId > 0)
					{
						// Setting SelectedIndex raises rbStyle_SelectedIndexChanged, which shows
						// the matching selector.
						this.rbStyle.SelectedIndex = 2;
						this.txtUser.SelectComboItem(iUserId.ToString());
						if (this.txtFlowName.Text == "我的桌面")
						{
							// With the group disabled, confirm skips all checks and closes without
							// setting OK.
							this.clGroupBox1.Enabled = false;
						}
					}
					else if (cRoleCode.Length > 0)
					{
						this.rbStyle.SelectedIndex = 1;
						this.txtRole.SelectComboItem(cRoleCode);
					}
					else
					{
						this.rbStyle.SelectedIndex = 0;
						string cSubId = TypeConvert.ToString(dr["csubid"]);
						if (cSubId.Length > 0)
						{
							this.txtSub.SelectComboItem(cSubId);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MsgBox.ShowErrorMessage(ex.Message, this.Text);
			}
		}
		#endregion
		#region 切换
		private void rbStyle_SelectedIndexChanged(object sender, EventArgs e)
		{
			// All three selectors sit at the same location, so exactly one is visible for any
			// index from 0 to 2.
			this.txtSub.Visible = (this.rbStyle.SelectedIndex == 0);
			this.txtRole.Visible = (this.rbStyle.SelectedIndex == 1);
			this.txtUser.Visible = (this.rbStyle.SelectedIndex == 2);
		}
		#endregion
		#region 确认
		private void btnEnter_Click(object sender, System.EventArgs e)
		{
			// A disabled group means read-only. The dialog just closes and the fields keep their
			// defaults.
			if (this.clGroupBox1.Enabled)
			{
				#region 检测
				if (this.txtFlowName.Text.Trim().Length == 0)
				{
					MsgBox.ShowErrorMessage("请设置流程名称！", this.Text);
					return;
				}
				// Clears all three keys so only the chosen scope's key survives. Switching from
				// role to user then leaves no stale role code.
				_subId = string.Empty;
				_roleCode = string.Empty;
				_userId = 0;

				if (this.rbStyle.SelectedIndex == 1)
				{
					if (this.txtRole.Text.Length == 0)
					{
						MsgBox.ShowErrorMessage("请选择专属角色！", this.Text);
						return;
					}
					_roleCode = this.txtRole.GetKeyFromComboItem(txtRole.Text);
				}
				else if (this.rbStyle.SelectedIndex == 2)
				{
					if (this.txtUser.Text.Length == 0)
					{
						MsgBox.ShowErrorMessage("请选择专属用户！", this.Text);
						return;
					}
					_userId = TypeConvert.ToInt(this.txtUser.GetKeyFromComboItem(this.txtUser.Text));
				}
				else
				{
					// The module is optional, so there is no empty check, unlike role and user.
					_subId = this.txtSub.GetKeyFromComboItem(this.txtSub.Text);
				}
				#endregion
				// Set only after every check passes. An early return leaves the dialog open.
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
			this.Close();
		}
		#endregion
	}
}
