/*
 * Renders a stored workflow as a working panel. The constructor keeps the data object and flow id,
 * then LoadFlow, LoadBaseCode and LoadQuery read the item rows in that object's tblItem table.
 * Each row's section code picks where its control goes: 'F' for the flow canvas, 'B' for the
 * base-record strip and 'Q' for the report column. Buttons carry a menu id, and a click passes
 * that id to the overridable RunMenu. The context-menu handlers create a personal flow when none
 * exists, open a designer or picker dialog, then reload the data and rebuild the affected area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.Entity;
using TALVITOR.DAL.Designer;
using TALVITOR.Utility;
using TALVITOR.DBUtility;
using System.Data;
using DevExpress.XtraEditors;
using TALVITOR.Win.FTP;

namespace TALVITOR.Win.DesignerWorkFlow
{
    /// <summary>
    /// 流程基类（流程设计后的使用界面）
    /// </summary>
    public partial class WorkFlowApplyBase : XtraUserControl
    {
        #region 变量
        /// <summary>
        /// 操作流程所用的数据处理对象
        /// </summary>
        private WorkFlowApply _dalFlow = null;
        /// <summary>
        /// FTP图片获取帮助对象
        /// </summary>
        private FTPHelper _ftpHelper = null;
        /// <summary>
        /// 流程ID
        /// </summary>
        private int flowId = 0;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public WorkFlowApplyBase()
        {
            // The parameterless path only builds the designer layout: _dalFlow stays null and
            // nothing is loaded, so none of the load methods can run on an instance made this way.
            InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dalFlow"></param>
        /// <param name="flowId"></param>
        public WorkFlowApplyBase( WorkFlowApply dalFlow, int flowId )
        {
            InitializeComponent();
            try
            {
                // The order matters: LoadFlow calls LoadWorkFlow, which fills tblItem, and
                // LoadBaseCode and LoadQuery only read that table. With flowId 0, LoadFlow loads
                // nothing and the other two return early on their own flowId <= 0 checks.
                this.flowId = flowId;
                _dalFlow = dalFlow;
                LoadFlow( flowId );
                LoadBaseCode( flowId );
                LoadQuery( flowId );
            }
            catch ( Exception e )
            {
                MsgBox.ShowErrorMessage( e.Message, "读取流程图" );
                // On a load failure the user sees the message and the control disposes itself, so
                // the caller gets back a disposed instance. A caller can detect this through
                // IsDisposed, the same check this class applies to the dialogs it opens.
                this.Dispose();
            }
        }
        #endregion

        #region 外观
        /// <summary>
        /// 切换外观
        /// </summary>
        /// <param name="skinName"></param>
        public void ApplySkin( string skinName )
        {
            // Only the three group boxes change skin; buttons, labels and pictures created at run
            // time keep their own look.
            gbFlow.LookAndFeel.SkinName = skinName;
            gbQuery.LookAndFeel.SkinName = skinName;
            gbBase.LookAndFeel.SkinName = skinName;
        }

        #endregion

        #region 加载相关方法：加载流程、加载基础档案、加载报表

        /// <summary>
        /// 加载工作流对象
        /// </summary>
        /// <param name="flowId">工作流ID</param>
        public void LoadFlow( int flowId )
        {
            // Flow id 0 is the user's empty desktop. Only the caption changes: nothing is loaded
            // and panFlow is not cleared.
            if ( flowId == 0 )
            {
                gbFlow.Text = "业务处理 - 我的桌面";
            }
            else
            {
                _dalFlow.LoadWorkFlow( flowId );
                // When the flow has no main row, both the caption and the existing canvas controls
                // stay as they were.
                if ( _dalFlow.tblMain.Rows.Count > 0 )
                {
                    DataRow dr = _dalFlow.tblMain.Rows[0];
                    gbFlow.Text = "业务处理 - " + TypeConvert.ToString( dr["cflowname"] );
                    // CreateFlowItems clears panFlow and builds everything from tblItem, so
                    // calling LoadFlow again after an edit fully redraws the canvas.
                    CreateFlowItems();
                }
            }

            // Editing menus are removed for module flows, and for non-admins on any flow other
            // than the desktop. The test compares caption text, so a flow whose stored name gives
            // the same caption as the desktop is treated as the desktop. Once removed, the menus
            // are not restored by a later LoadFlow call.
            if ( _dalFlow.FlowType == WorkFlowType.Module || ( !LoginInformation.IsAdmin && gbFlow.Text != "业务处理 - 我的桌面" ) )
            {
                //只有管理员才能编辑流程
                gbFlow.ContextMenuStrip = null;
                gbBase.ContextMenuStrip = null;
                gbQuery.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// 加载基础数据大类（码表）
        /// </summary>
        private void LoadBaseCode( int flowId )
        {
            // Clearing first lets this method be called again after the base-record picker closes,
            // without leaving duplicate buttons.
            gbBase.Controls.Clear();
            if ( flowId <= 0 )
            {
                gbBase.Visible = false;
                return;
            }

            // Select returns rows ordered by itabindex, so buttons are added in tab order.
            // CreateMenuItem sends 'B' rows to gbBase and uses each row's stored coordinates and
            // size.
            DataRow[] rows = _dalFlow.tblItem.Select( "citemsection='B'", "itabindex" );

            if ( rows.Length == 0 )
            {
                gbBase.Visible = false;
                return;
            }
            else
            {
                gbBase.Visible = true;
            }

            foreach ( DataRow itemRow in rows )
            {
                CreateMenuItem( itemRow );
            }
        }

        /// <summary>
        /// 加载报表
        /// </summary>
        private void LoadQuery( int flowId )
        {
            // Clearing first lets the report picker rebuild this column; both the icons and the
            // buttons are recreated.
            gbQuery.Controls.Clear();
            if ( flowId <= 0 )
            {
                gbQuery.Visible = false;
                return;
            }

            DataRow[] rows = _dalFlow.tblItem.Select( "citemsection='Q'", "itabindex" );

            if ( rows.Length == 0 )
            {
                gbQuery.Visible = false;
                return;
            }
            else
            {
                gbQuery.Visible = true;
            }

            // Collects the distinct image names in their order of first appearance within the
            // itabindex-sorted rows. Each name becomes one group: an icon with its report buttons
            // beside it.
            List<string> imgNames = new List<string>();
            foreach ( DataRow itemRow in rows )
            {
                if ( !imgNames.Contains( TypeConvert.ToString( itemRow["cresourceimagename"] ) ) )
                {
                    imgNames.Add( TypeConvert.ToString( itemRow["cresourceimagename"] ) );
                }
            }

            // Layout runs top-down from y=50. Each group's 35x35 icon sits at x=10 and its buttons
            // at x=60, 26 pixels apart, with 15 pixels added after each group. Example: a group
            // with three reports places its icon at 50 and its buttons at 50, 76 and 102; top ends
            // at 128, then becomes 143, where the next icon goes.
            int top = 50;
            foreach ( string imgname in imgNames )
            {
                TALVITOR.Win.Forms.CLLabel lbl = new TALVITOR.Win.Forms.CLLabel();
                lbl.Text = string.Empty;
                lbl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
                lbl.Size = new Size( 35, 35 );
                lbl.Location = new Point( 10, top );
                System.Drawing.Image resource = GetResourceImage( imgname );
                lbl.Appearance.Image = resource;
                lbl.Appearance.Options.UseImage = true;
                gbQuery.Controls.Add( lbl );

                // Single quotes are doubled because DataTable.Select expressions use '' for a
                // literal quote inside a string. A null name filters on an empty string.
                string filterName = imgname == null ? string.Empty : imgname.Replace( "'", "''" );
                DataRow[] items = _dalFlow.tblItem.Select( "citemsection='Q' and cresourceimagename='" + filterName + "'", "itabindex" );
                foreach ( DataRow itemRow in items )
                {
                    CreateQueryItem( itemRow, top );
                    // Each button is 23 pixels high, so the 26-pixel step leaves a 3-pixel gap
                    // between buttons.
                    top = top + 26;
                }

                top = top + 15;
            }
        }
        #endregion

        #region 创建控件
        /// <summary>
        /// 创建流程控件：菜单项、线条、箭头、普通控件
        /// </summary>
        private void CreateFlowItems()
        {
            // Clears the canvas so that a reload replaces the old controls instead of stacking new
            // ones on top of them.
            panFlow.Controls.Clear();
            DataRow[] rows = _dalFlow.tblItem.Select( "citemsection='F'", "itabindex" );

            foreach ( DataRow itemRow in rows )
            {
                // iitemtype selects the control kind: 0 menu button, 1 line, 2 arrow, 3 label or
                // picture. Any other value is skipped without error.
                switch ( TypeConvert.ToInt( itemRow["iitemtype"] ) )
                {
                    case 0:
                        //菜单项
                        CreateMenuItem( itemRow );
                        break;
                    // A stored colour of 0 counts as unset and falls back to LightSteelBlue. Any
                    // other value is read by Color.FromArgb as a packed ARGB integer.
                    case 1:
                        //线条
                        CreateLine(
                            this.GetItemControlName( TypeConvert.ToInt( itemRow["iitemid"] ) ),
                            new System.Drawing.Point( TypeConvert.ToInt( itemRow["icox"] ), TypeConvert.ToInt( itemRow["icoy"] ) ),
                            new System.Drawing.Size( TypeConvert.ToInt( itemRow["iwidth"] ), TypeConvert.ToInt( itemRow["iheight"] ) ),
                            TypeConvert.ToInt( itemRow["iforecolor"] ) != 0 ? System.Drawing.Color.FromArgb( TypeConvert.ToInt( itemRow["iforecolor"] ) ) : System.Drawing.Color.LightSteelBlue );
                        break;
                    // The arrow direction is cast straight from the stored integer, and the line
                    // width is passed unchecked.
                    case 2:
                        //箭头
                        CreateArrow(
                            this.GetItemControlName( TypeConvert.ToInt( itemRow["iitemid"] ) ),
                            new System.Drawing.Point( TypeConvert.ToInt( itemRow["icox"] ), TypeConvert.ToInt( itemRow["icoy"] ) ),
                            new System.Drawing.Size( TypeConvert.ToInt( itemRow["iwidth"] ), TypeConvert.ToInt( itemRow["iheight"] ) ),
                            ( TALVITOR.Win.Forms.ArrowDirectEnum )TypeConvert.ToInt( itemRow["iarrowdirect"] ),
                            TypeConvert.ToInt( itemRow["ilinewidth"] ),
                            TypeConvert.ToInt( itemRow["iforecolor"] ) != 0 ? System.Drawing.Color.FromArgb( TypeConvert.ToInt( itemRow["iforecolor"] ) ) : System.Drawing.Color.LightSteelBlue );
                        break;
                    case 3:
                        //普通项目
                        CreateOtherItem( itemRow );
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 创建菜单项
        /// </summary>
        private void CreateMenuItem( DataRow row )
        {
            // Image precedence: a named resource when bresourceimage is set, otherwise bytes from
            // the row or the database, and finally the common_fun default. Every menu button
            // therefore ends up with an image.
            System.Drawing.Image img = null;   //菜单按钮的图片
            string resourceName = string.Empty;

            if ( TypeConvert.ToBool( row["bresourceimage"] ) )
            {
                //图片从资源文件中加载
                resourceName = TypeConvert.ToString( row["cresourceimagename"] );
                // GetResourceImage yields null for a name the resource set lacks, which then drops
                // through to the default image.
                img = GetResourceImage( resourceName );
            }
            else
            {
                //图片从数据库中加载
                byte[] imgBytes = GetImageFromDB( row );
                if ( imgBytes != null )
                {
                    img = TypeConvert.BytetoImage( imgBytes );
                }
            }

            if ( img == null )
            {
                img = WorkFlowResource.common_fun;
            }

            //创建按钮
            Forms.CLMenuButton btn = CreateMenuButton(
                TypeConvert.ToString( row["citemsection"] ) == "B" ? this.gbBase : ( Control )this.panFlow,
                GetItemControlName( TypeConvert.ToInt( row["iitemid"] ) ),
                new Point( TypeConvert.ToInt( row["icox"] ), TypeConvert.ToInt( row["icoy"] ) ),
                new Size( TypeConvert.ToInt( row["iwidth"] ), TypeConvert.ToInt( row["iheight"] ) ),
                TypeConvert.ToString( row["cmenuid"] ),
                TypeConvert.ToString( row["citemcaption"] ),
                img );
            //订阅事件
            btn.Click += new EventHandler( btn_Click );
            // Hover handlers switch the border and skin while the pointer is over the button, and
            // btn_Click resets the border after the click.
            btn.MouseEnter += new EventHandler( btn_MouseEnter );
            btn.MouseLeave += new EventHandler( btn_MouseLeave );
        }

        /// <summary>
        /// 创建报表菜单项
        /// </summary>
        /// <param name="row"></param>
        private void CreateQueryItem( DataRow row, int top )
        {
            //创建按钮
            Forms.CLMenuButton btn = CreateMenuButton(
                this.gbQuery,
                GetItemControlName( TypeConvert.ToInt( row["iitemid"] ) ),
                new Point( 60, top ),
                new Size( 138, 23 ),
                TypeConvert.ToString( row["cmenuid"] ),
                TypeConvert.ToString( row["citemcaption"] ),
                null );
            // Report buttons have a fixed size and no image. Their text is aligned near and
            // vertically centred so the captions line up in the column.
            btn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            btn.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            btn.ImageLocation = ImageLocation.MiddleCenter;

            //订阅事件
            btn.Click += new EventHandler( btn_Click );
            btn.MouseEnter += new EventHandler( btn_MouseEnter );
            btn.MouseLeave += new EventHandler( btn_MouseLeave );
        }

        /// <summary>
        /// 创建其他项目（Label、图片等）
        /// </summary>
        private void CreateOtherItem( DataRow row )
        {
            // A row is drawn as a picture when it has a positive image index or inline image
            // bytes; otherwise it becomes a text label. If no image can be obtained on the picture
            // path, nothing is added for this row.
            if ( TypeConvert.ToInt( row["iimgindex"] ) > 0 || row["pimage"] != DBNull.Value )
            {
                //如果图片从FTP获取
                if ( TypeConvert.ToBool( row["bimgfromftp"] ) )
                {
                    // For FTP images, iimgindex is the FTP resource number. It is passed to
                    // GetImageFromFTP and also stored on the picture box.
                    int id = TypeConvert.ToInt( row["iimgindex"] );
                    Image ftpImg = GetImageFromFTP( id );
                    if ( ftpImg != null )
                    {
                        CreateFTPImage(
                                GetItemControlName( TypeConvert.ToInt( row["iitemid"] ) ),
                                ftpImg,
                                id,
                                new System.Drawing.Point( TypeConvert.ToInt( row["icox"] ), TypeConvert.ToInt( row["icoy"] ) ),
                                new System.Drawing.Size( TypeConvert.ToInt( row["iwidth"] ), TypeConvert.ToInt( row["iheight"] ) ),
                                TypeConvert.ToBool( row["bStretch"] ) );
                        return;
                    }
                }
                else
                {
                    // The database path reuses the same byte lookup as menu buttons. CreateImage
                    // decodes the bytes and sets the stretch or clip mode.
                    byte[] imgBytes = GetImageFromDB( row );
                    if ( imgBytes != null )
                    {
                        CreateImage(
                            GetItemControlName( TypeConvert.ToInt( row["iitemid"] ) ),
                            imgBytes,
                            TypeConvert.ToInt( row["iimgindex"] ),
                            new System.Drawing.Point( TypeConvert.ToInt( row["icox"] ), TypeConvert.ToInt( row["icoy"] ) ),
                            new System.Drawing.Size( TypeConvert.ToInt( row["iwidth"] ), TypeConvert.ToInt( row["iheight"] ) ),
                            TypeConvert.ToBool( row["bstretch"] ) );
                        return;
                    }
                }
            }
            else
            {
                //创建文本
                CreateLabel(
                        GetItemControlName( TypeConvert.ToInt( row["iitemid"] ) ),
                        TypeConvert.ToString( row["ctext"] ),
                        new System.Drawing.Point( TypeConvert.ToInt( row["icox"] ), TypeConvert.ToInt( row["icoy"] ) ),
                        new System.Drawing.Size( TypeConvert.ToInt( row["iwidth"] ), TypeConvert.ToInt( row["iheight"] ) ),
                        TypeConvert.ToString( row["cfontfamily"] ),
                        TypeConvert.ToInt( row["itextalign"] ),
                        TypeConvert.ToInt( row["iforecolor"] ) != 0 ? Color.FromArgb( TypeConvert.ToInt( row["iforecolor"] ) ) : Color.Black );
            }
        }

        /// <summary>
        /// 从数据行获取对象图片
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private byte[] GetImageFromDB( DataRow row )
        {
            byte[] imgBytes;
            object pimage = row["pimage"];
            // When the flow row carries no image bytes, the image is fetched by iimgindex from the
            // image store. That call may still return null, and every caller checks for it.
            if ( pimage == DBNull.Value )
            {
                //回访数据表判断图片是否保存在数据表，以防流程数据表未缓存图片
                imgBytes = _dalFlow.GetOrderImage( TypeConvert.ToInt( row["iimgindex"] ) );
            }
            else
            {
                // The cast expects the column to hold a byte array whenever it is not DBNull.
                imgBytes = ( byte[] )pimage;
            }
            return imgBytes;
        }

        /// <summary>
        /// 从FTP加载图片对象
        /// </summary>
        /// <param name="resourceIndex">图片资源编号</param>
        /// <returns></returns>
        private System.Drawing.Image GetImageFromFTP( int resourceIndex )
        {
            // A missing resource row gives null, which CreateOtherItem treats as no picture, so
            // nothing is drawn.
            DataRow dr = _dalFlow.GetFTPResouceItem( resourceIndex );

            if ( dr == null )
            {
                return null;
            }

            // The helper is created lazily on the first FTP image and reused for the later ones on
            // the same control.
            if ( _ftpHelper == null )
            {
                _ftpHelper = new FTPHelper();
            }

            // The last argument comes from the row's bdownload flag, and panFlow's background
            // colour is passed along with it. The result may be null.
            Image img = _ftpHelper.GetFTPImage(
                resourceIndex,
                dr["ctablename"].ToString(),
                dr["cclass"].ToString(),
                TypeConvert.ToString( dr["cextname"] ),
                this.panFlow.BackColor,
                TypeConvert.ToBool( dr["bdownload"] ) );

            // When a download was requested: if it failed, one retry runs with the download flag
            // false. If it succeeded, the stored flag is cleared so later loads call with false
            // from the start.
            if ( TypeConvert.ToBool( dr["bdownload"] ) )
            {
                if ( img == null )
                {
                    img = _ftpHelper.GetFTPImage(
                        resourceIndex,
                        dr["ctablename"].ToString(),
                        dr["cclass"].ToString(),
                        TypeConvert.ToString( dr["cextname"] ),
                        this.panFlow.BackColor,
                        false );
                }
                else
                {
                    _dalFlow.UpdateFTPResouceNeedDownloadFlag( resourceIndex, false );
                }
            }

            return img;
        }

        /// <summary>
        /// 设置项目名字
        /// </summary>
        public string GetItemControlName( int itemID )
        {
            // Every generated control, whatever its kind, is named "label_" plus the item id; item
            // 12, for example, becomes "label_12".
            return "label_" + itemID.ToString();
        }

        /// <summary>
        /// 获取资源文件中的图像
        /// </summary>
        /// <param name="imgName"></param>
        /// <returns></returns>
        private System.Drawing.Image GetResourceImage( string imgName )
        {
            // A new ResourceManager is built on each call. GetObject returns null for a name not
            // present in the resource set.
            System.Resources.ResourceManager imgmanager = new System.Resources.ResourceManager( "TALVITOR.Win.DesignerWorkFlow.WorkFlowResource", typeof( WorkFlowResource ).Assembly );
            return ( System.Drawing.Image )imgmanager.GetObject( imgName );
        }

        /// <summary>
        /// 创建Label
        /// </summary>
        private Forms.CLLabelSimple CreateLabel( string name, string text, Point location, Size size, string fontfamily, int textalign, Color foreColor )
        {
            Forms.CLLabelSimple label = new TALVITOR.Win.Forms.CLLabelSimple();
            label.Name = name;
            label.Text = text;
            label.Location = location;
            label.Size = size;
            label.ForeColor = foreColor;
            label.AutoSize = true;

            // Values above 0 are cast straight to ContentAlignment, whose members are bit values,
            // for example 32 for MiddleCenter. Zero keeps the label's default alignment.
            if ( textalign > 0 )
            {
                label.TextAlign = ( ContentAlignment )textalign;
            }

            // An empty family name keeps the default font; otherwise FontHelper builds the font
            // from the stored family string.
            if ( fontfamily.Length > 0 )
            {
                label.Font = FontHelper.BuildFontbyFamily( fontfamily );
            }

            this.panFlow.Controls.Add( label );

            return label;
        }

        /// <summary>
        /// 创建图片
        /// </summary>
        private Forms.CLPictureBox CreateImage( string name, byte[] bytesofimg, int imgIndex, Point location, Size size, bool strech )
        {
            Forms.CLPictureBox pic = new TALVITOR.Win.Forms.CLPictureBox();

            pic.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pic.Properties.AllowFocused = false;

            // The bytes are decoded here; CreateFTPImage, by contrast, takes an image that is
            // already loaded.
            pic.Image = TypeConvert.BytetoImage( bytesofimg );
            pic.ImageIndex = imgIndex;
            pic.Location = location;
            pic.Name = name;
            pic.Size = size;
            if ( strech )
            {
                pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            }
            else
            {
                pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            }

            this.panFlow.Controls.Add( pic );

            return pic;
        }

        /// <summary>
        /// 创建FTP图片
        /// </summary>
        /// <param name="name">图片名</param>
        /// <param name="img">图片对象</param>
        /// <param name="imgIndex">FTP的资源编号</param>
        /// <param name="location">显示位置</param>
        /// <param name="size">尺寸</param>
        /// <param name="strech">是否拉伸</param>
        /// <returns></returns>
        public Forms.CLPictureBox CreateFTPImage( string name, Image img, int imgIndex, Point location, Size size, bool strech )
        {
            Forms.CLPictureBox pic = new TALVITOR.Win.Forms.CLPictureBox();

            pic.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pic.Properties.AllowFocused = false;

            pic.Image = img;
            pic.ImageIndex = imgIndex;
            // Marks the picture as FTP-sourced; the database-backed CreateImage does not set this
            // flag.
            pic.ImgResourceFromFTP = true;
            pic.Location = location;
            pic.Name = name;
            pic.Size = size;
            if ( strech )
            {
                pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            }
            else
            {
                pic.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            }

            this.panFlow.Controls.Add( pic );

            return pic;
        }

        /// <summary>
        /// 创建工作流上的菜单项
        /// </summary>
        private Forms.CLMenuButton CreateMenuButton( Control parent, string name, Point location, Size size, string menuId, string caption, Image img )
        {
            Forms.CLMenuButton btn = new TALVITOR.Win.Forms.CLMenuButton();

            btn.Name = name;
            btn.Text = caption;
            btn.MenuId = menuId;
            // A null image leaves the button's own default image untouched; CreateQueryItem relies
            // on this for its text-only buttons.
            if ( img != null )
            {
                btn.Image = img;
            }
            btn.Location = location;
            btn.Size = size;
            // The caller picks the parent: gbBase for 'B' rows, gbQuery for report rows and
            // panFlow for flow rows.
            parent.Controls.Add( btn );

            return btn;
        }

        /// <summary>
        /// 创建工作流上的线条
        /// </summary>
        private Forms.CLLine CreateLine( string name, Point location, Size size, Color lineColor )
        {
            Forms.CLLine line = new TALVITOR.Win.Forms.CLLine();
            line.Name = name;
            line.Text = string.Empty;
            line.Location = location;
            line.Size = size;
            line.LineColor = lineColor;

            this.panFlow.Controls.Add( line );

            return line;
        }

        /// <summary>
        /// 创建箭头
        /// </summary>
        private Forms.CLArrow CreateArrow( string name, Point location, Size size, Forms.ArrowDirectEnum arrowDirect, int lineWidth, Color arrowColor )
        {
            Forms.CLArrow arrow = new TALVITOR.Win.Forms.CLArrow();

            arrow.Name = name;
            arrow.Location = location;
            arrow.Size = size;
            // Background and foreground both get the arrow colour.
            arrow.BackColor = arrowColor;
            arrow.ForeColor = arrowColor;
            arrow.LineWidth = lineWidth;
            arrow.ArrowDirect = arrowDirect;

            this.panFlow.Controls.Add( arrow );

            return arrow;
        }

        /// <summary>
        /// 创建事件
        /// </summary>
        protected void InitEvents()
        {
            //循环流程里的菜单项
            foreach ( Control ctrl in this.gbFlow.Controls )
            {
                // Only direct children of gbFlow are visited, and the same holds for gbQuery
                // below. Buttons nested inside panFlow or gbBase are not reached by these loops.
                if ( ctrl is Forms.CLMenuButton )
                {
                    Forms.CLMenuButton btn = ( ctrl as Forms.CLMenuButton );
                    btn.Click += new EventHandler( btn_Click );
                    btn.MouseEnter += new EventHandler( btn_MouseEnter );
                    btn.MouseLeave += new EventHandler( btn_MouseLeave );
                }
            }

            foreach ( Control ctrl in this.gbQuery.Controls )
            {
                // Labels get hover, press and click handlers. btn_Click returns at once for any
                // sender that is not a CLMenuButton.
                if ( ctrl is Label )
                {
                    Label lbI = ( ctrl as Label );
                    lbI.MouseEnter += new EventHandler( LblItem_MouseEnter );
                    lbI.MouseLeave += new EventHandler( LblItem_MouseLeave );
                    lbI.MouseDown += new MouseEventHandler( LblItem_MouseDown );
                    lbI.MouseUp += new MouseEventHandler( LblItem_MouseUp );
                    lbI.Click += new EventHandler( btn_Click );
                }
            }
        }

        /// <summary>
        /// Hover gives the button a default border and the Black skin. btn_MouseLeave restores only
        /// the UltraFlat border.
        /// </summary>
        protected void btn_MouseEnter( object sender, EventArgs e )
        {
            ( sender as Forms.CLMenuButton ).BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            ( sender as Forms.CLMenuButton ).LookAndFeel.SkinName = "Black";
        }

        protected void btn_MouseLeave( object sender, EventArgs e )
        {
            ( sender as Forms.CLMenuButton ).BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
        }

        /// <summary>
        /// 菜单按钮事件
        /// </summary>
        private void btn_Click( object sender, EventArgs e )
        {
            // Both flow and report buttons share this handler; the action is chosen only by the
            // button's MenuId.
            Forms.CLMenuButton btn = sender as Forms.CLMenuButton;
            if ( btn == null )
            {
                return;
            }
            try
            {
                string menuId = btn.MenuId;
                // An empty menu id means the item has no action, so the click does nothing beyond
                // the border reset in finally.
                if ( menuId.Length == 0 )
                {
                    return;
                }

                RunMenu( menuId );
            }
            catch ( Exception ex )
            {
                // Any exception from RunMenu is shown with the button's caption as the title
                // instead of being passed up.
                MsgBox.ShowErrorMessage( ex.Message, btn.Text );
            }
            finally
            {
                // Runs on every path, including the early return, so the button always ends the
                // click with the resting UltraFlat border.
                if ( btn.BorderStyle != DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat )
                {
                    btn.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
                }
                btn.Refresh();
            }
        }

        /// <summary>
        /// By default a click does nothing; a subclass overrides this to act on the menu id.
        /// </summary>
        protected virtual void RunMenu( string menuId )
        {
        }

        protected void LblItem_MouseEnter( object sender, EventArgs e )
        {
            // A red label keeps its red colour on hover, and so does the leave handler below; only
            // the underline is toggled for it.
            if ( ( sender as Label ).ForeColor != Color.Red )
            {
                ( sender as Label ).ForeColor = Color.Blue;
            }

            ( sender as Label ).Font = new Font( ( sender as Label ).Font, ( sender as Label ).Font.Style | FontStyle.Underline );
        }

        protected void LblItem_MouseLeave( object sender, EventArgs e )
        {
            if ( ( sender as Label ).ForeColor != Color.Red )
            {
                ( sender as Label ).ForeColor = Color.Black;
            }

            ( sender as Label ).Font = new Font( ( sender as Label ).Font, ( sender as Label ).Font.Style & ~FontStyle.Underline );
        }

        /// <summary>
        /// Moving the label down 3 pixels on press and back up on release gives a pressed look. The
        /// positions stay balanced only if each down is matched by an up.
        /// </summary>
        protected void LblItem_MouseDown( object sender, MouseEventArgs e )
        {
            ( sender as Label ).Location = new Point( ( sender as Label ).Location.X, ( sender as Label ).Location.Y + 3 );
        }

        protected void LblItem_MouseUp( object sender, MouseEventArgs e )
        {
            ( sender as Label ).Location = new Point( ( sender as Label ).Location.X, ( sender as Label ).Location.Y - 3 );
        }

        #endregion

        #region 流程编辑页面相关方法
        /// <summary>
        /// 设计后的抛出事件
        /// </summary>
        public event EventHandler AfterDesignerFlow;

        private void cm_Opening( object sender, System.ComponentModel.CancelEventArgs e )
        {
        }

        /// <summary>
        /// 编辑流程菜单的点击事件
        /// </summary>
        private void m_EditFlow_Click( object sender, EventArgs e )
        {
            try
            {
                // On the desktop, the first edit creates a personal flow for the logged-in user.
                // Its id is kept in the field, so later edits reuse that flow.
                if ( flowId == 0 )
                {
                    flowId = _dalFlow.AddMyWorkFlow( LoginInformation.LoginUserId );
                }

                // A result of 0 means no flow could be created, so the designer is not opened.
                if ( flowId == 0 )
                {
                    return;
                }

                frmDesignerWorkFlow frm = new frmDesignerWorkFlow( _dalFlow.FlowType, flowId );

                // The dialog is checked for disposal before it is shown, because a dialog that
                // fails while loading disposes itself, as this control does.
                if ( frm.IsDisposed )
                {
                    return;
                }

                frm.ShowDialog();
                // Only the flow canvas is reloaded here; the base and report areas are left as
                // they were. Subscribers are notified after the redraw.
                if ( frm.HasChange )
                {
                    this.LoadFlow( flowId );

                    if ( AfterDesignerFlow != null )
                    {
                        AfterDesignerFlow( this, new EventArgs() );
                    }
                }
            }
            catch ( Exception ez )
            {
                MsgBox.ShowErrorMessage( ez.Message, "流程编辑" );
            }
        }

        /// <summary>
        /// 选择报表按钮的点击事件
        /// </summary>
        private void m_EditQuery_Click( object sender, EventArgs e )
        {
            try
            {
                if ( flowId == 0 )
                {
                    flowId = _dalFlow.AddMyWorkFlow( LoginInformation.LoginUserId );
                }

                if ( flowId == 0 )
                {
                    return;
                }

                frmSelectQueryForFlow frm = new frmSelectQueryForFlow( _dalFlow.FlowType, flowId );
                if ( frm.IsDisposed )
                {
                    return;
                }

                if ( frm.ShowDialog() == DialogResult.OK )
                {
                    // The data is reloaded first because LoadQuery only reads tblItem and would
                    // otherwise rebuild from the old rows.
                    _dalFlow.LoadWorkFlow( flowId );
                    LoadQuery( flowId );
                }
            }
            catch ( Exception ez )
            {
                MsgBox.ShowErrorMessage( ez.Message, "流程编辑" );
            }
        }

        /// <summary>
        /// 选择基础数据按钮的点击事件
        /// </summary>
        private void m_EditBase_Click( object sender, EventArgs e )
        {
            try
            {
                if ( flowId == 0 )
                {
                    flowId = _dalFlow.AddMyWorkFlow( LoginInformation.LoginUserId );
                }

                if ( flowId == 0 )
                {
                    return;
                }

                frmSelectBaseCodingForFlow frm = new frmSelectBaseCodingForFlow( _dalFlow.FlowType, flowId );
                if ( frm.IsDisposed )
                {
                    return;
                }

                if ( frm.ShowDialog() == DialogResult.OK )
                {
                    // As with the report picker, tblItem is refreshed before LoadBaseCode rebuilds
                    // the base-record buttons from it.
                    _dalFlow.LoadWorkFlow( flowId );
                    LoadBaseCode( flowId );
                }
            }
            catch ( Exception ez )
            {
                // Errors from creating the flow, opening the picker or reloading all end up in one
                // message box.
                MsgBox.ShowErrorMessage( ez.Message, "流程编辑" );
            } 
        }

        #endregion
    }
}
