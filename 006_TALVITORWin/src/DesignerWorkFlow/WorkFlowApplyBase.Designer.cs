namespace TALVITOR.Win.DesignerWorkFlow
{
    partial class WorkFlowApplyBase
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkFlowApplyBase));
            this.gbQuery = new TALVITOR.Win.Forms.CLGroupBox();
            this.gbFlow = new TALVITOR.Win.Forms.CLGroupBox();
            this.panFlow = new System.Windows.Forms.Panel();
            this.gbBase = new TALVITOR.Win.Forms.CLGroupBox();
            this.cm = new System.Windows.Forms.ContextMenuStrip();
            this.m_EditFlow = new System.Windows.Forms.ToolStripMenuItem();
            this.m_EditQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.m_EditBase = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.gbFlow)).BeginInit();
            this.gbFlow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbQuery)).BeginInit();
            this.cm.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbQuery
            // 
            this.gbQuery.Appearance.BackColor = System.Drawing.Color.White;
            this.gbQuery.Appearance.Options.UseBackColor = true;
            this.gbQuery.CaptionImage = global::TALVITOR.Win.Properties.Resources.RibbonUserDesigner_WindowsLarge;
            this.gbQuery.ContextMenuStrip = this.cm;
            this.gbQuery.Dock = System.Windows.Forms.DockStyle.Right;
            this.gbQuery.Location = new System.Drawing.Point( 581, 0 );
            this.gbQuery.LookAndFeel.SkinName = "Liquid Sky";
            this.gbQuery.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gbQuery.Name = "gbQuery";
            this.gbQuery.Size = new System.Drawing.Size( 219, 600 );
            this.gbQuery.TabIndex = 0;
            this.gbQuery.Text = "账簿报表";
            // 
            // gbFlow
            // 
            this.gbFlow.CaptionImage = ( (System.Drawing.Image)( resources.GetObject( "gbFlow.CaptionImage" ) ) );
            this.gbFlow.ContextMenuStrip = this.cm;
            this.gbFlow.Controls.Add( this.panFlow );
            this.gbFlow.Controls.Add( this.gbBase );
            this.gbFlow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbFlow.Location = new System.Drawing.Point( 0, 0 );
            this.gbFlow.LookAndFeel.SkinName = "Liquid Sky";
            this.gbFlow.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gbFlow.Name = "gbFlow";
            this.gbFlow.Size = new System.Drawing.Size( 581, 600 );
            this.gbFlow.TabIndex = 1;
            this.gbFlow.Text = "业务处理";
            // 
            // panFlow
            // 
            this.panFlow.BackColor = System.Drawing.Color.White;
            this.panFlow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panFlow.Location = new System.Drawing.Point( 2, 39 );
            this.panFlow.Name = "panFlow";
            this.panFlow.Size = new System.Drawing.Size( 577, 474 );
            this.panFlow.TabIndex = 2;
            // 
            // gbBase
            // 
            this.gbBase.CaptionImage = global::TALVITOR.Win.Properties.Resources.title_base;
            this.gbBase.CaptionImageLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.gbBase.CaptionLocation = DevExpress.Utils.Locations.Top;
            this.gbBase.ContextMenuStrip = this.cm;
            this.gbBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbBase.Location = new System.Drawing.Point( 2, 513 );
            this.gbBase.LookAndFeel.SkinName = "Liquid Sky";
            this.gbBase.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gbBase.Name = "gbBase";
            this.gbBase.Size = new System.Drawing.Size( 577, 85 );
            this.gbBase.TabIndex = 1;
            this.gbBase.Text = "基础档案";
            // 
            // cm
            // 
            this.cm.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.m_EditFlow,
            this.m_EditQuery,
            this.m_EditBase} );
            this.cm.Name = "cm";
            this.cm.Size = new System.Drawing.Size( 143, 70 );
            this.cm.Opening += new System.ComponentModel.CancelEventHandler( this.cm_Opening );
            // 
            // m_EditFlow
            // 
            this.m_EditFlow.Name = "m_EditFlow";
            this.m_EditFlow.Size = new System.Drawing.Size( 142, 22 );
            this.m_EditFlow.Text = "设计流程";
            this.m_EditFlow.Click += new System.EventHandler( this.m_EditFlow_Click );
            // 
            // m_EditQuery
            // 
            this.m_EditQuery.Name = "m_EditQuery";
            this.m_EditQuery.Size = new System.Drawing.Size( 142, 22 );
            this.m_EditQuery.Text = "选择报表";
            this.m_EditQuery.Click += new System.EventHandler( this.m_EditQuery_Click );
            // 
            // m_EditBase
            // 
            this.m_EditBase.Name = "m_EditBase";
            this.m_EditBase.Size = new System.Drawing.Size( 142, 22 );
            this.m_EditBase.Text = "选择基础档案";
            this.m_EditBase.Click += new System.EventHandler( this.m_EditBase_Click );
            // 
            // WorkFlowApplyBase
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 14F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.gbFlow );
            this.Controls.Add( this.gbQuery );
            this.Name = "WorkFlowApplyBase";
            this.Size = new System.Drawing.Size( 800, 600 );
            ((System.ComponentModel.ISupportInitialize)(this.gbFlow)).EndInit();
            this.gbFlow.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.gbBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbQuery)).EndInit();
            this.cm.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        #endregion

        protected TALVITOR.Win.Forms.CLGroupBox gbQuery;
        protected TALVITOR.Win.Forms.CLGroupBox gbFlow;
        protected TALVITOR.Win.Forms.CLGroupBox gbBase;
        private System.Windows.Forms.ContextMenuStrip cm;
        private System.Windows.Forms.ToolStripMenuItem m_EditFlow;
        private System.Windows.Forms.ToolStripMenuItem m_EditQuery;
        private System.Windows.Forms.ToolStripMenuItem m_EditBase;
        private System.Windows.Forms.Panel panFlow;
    }
}
