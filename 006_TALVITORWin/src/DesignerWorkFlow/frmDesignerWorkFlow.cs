/*
 * Edits one flow diagram at a time. The diagram's rows sit in _dalFlow.TblMain (the flow itself)
 * and _dalFlow.TblItem (one row per item), and the dsgFlow canvas shows them as controls. The
 * constructor fills the left menu tree and loads a flow, and the Shown handler draws it through
 * LoadFlow. Each canvas control is named "label_" plus its item id, so the designer events can
 * find the matching row, copy position, size or properties into it, and set _hasChangeItem.
 * SaveFlow writes the tables inside a transaction. TrySaveFlow offers that save before opening,
 * adding or copying another flow and before the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using TALVITOR.Utility;
using TALVITOR.DBUtility;
using TALVITOR.Win.Forms;
using TALVITOR.Win.BaseItem;
using TALVITOR.Entity;
using TALVITOR.DAL.Designer;
using TALVITOR.Win.FTP;

namespace TALVITOR.Win.DesignerWorkFlow
{
    public partial class frmDesignerWorkFlow : CLForm
    {
        /// <summary>
        /// Data layer for the flow being edited. Row 0 of TblMain is the current flow, and TblItem
        /// holds its items. Every load, create, edit and save in this form goes through this
        /// object.
        /// </summary>
        private WorkFlow _dalFlow;
        /// <summary>
        /// Created on the first FTP-backed picture met in CreateOtherItem and reused for later
        /// ones; it stays null when no such picture is loaded.
        /// </summary>
        private FTPHelper _ftpHelper;
        /// <summary>
        /// Becomes true after a successful save, add, copy or delete and is never reset, so
        /// HasChange reports whether stored flows were changed while the form was open.
        /// </summary>
        private bool _hasChange;//改设计是否进行过了修改
        public bool HasChange
        {
            get
            {
                return _hasChange;
            }
        }

        /// <summary>
        /// Unsaved-edit flag. Canvas moves, resizes, deletions, property edits, new items, tab
        /// order and flow settings set it. LoadFlow, SaveFlow and DeleteFlow clear it, and
        /// TrySaveFlow prompts only while it is true.
        /// </summary>
        private bool _hasChangeItem;//设计主面板中的元素是否有变化
        
        #region "1.0 窗体事件"

        public frmDesignerWorkFlow(WorkFlowType flowType, int flowId)
        {
            // The wait dialog is raised before InitializeComponent and stopped in the finally
            // block, so it also goes away on the early returns and on errors below.
            MsgBox.CreateWaitDialog("正在加载流程数据", "流程设计");
            InitializeComponent();
            
            try
            {
                // For the MY_DESKTOP type, a user who is not an admin gets no open, new, delete or
                // copy commands on the menu and toolbar.
                if (flowType == WorkFlowType.MY_DESKTOP && !LoginInformation.IsAdmin)
                {
                    barOpenFlow.Visibility = barNewFlow.Visibility = barDeleteFlow.Visibility = barCopyAndNewFlow.Visibility = tbbOpenFlow.Visibility = tbbNewFlow.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
                // The data layer must exist before LoadMenuList, which reads the user's menus
                // through it.
                _dalFlow = new WorkFlow(flowType);
                LoadMenuList();

                // Only a BillFlow with no id (zero or less) asks the user to pick a flow; every
                // other case loads the given flowId directly.
                if (flowType == WorkFlowType.BillFlow && flowId <= 0)
                {
                    // The wait dialog is stopped before the picker is shown; the finally block
                    // calls StopWaitDialog again.
                    MsgBox.StopWaitDialog();
                    frmOpenWorkFlow fow = new frmOpenWorkFlow(_dalFlow);
                    // A picker that is already disposed cannot be shown, so the designer closes
                    // instead of opening with no flow.
                    if (fow.IsDisposed)
                    {
                        this.Close();
                        return;
                    }
                    if (fow.ShowDialog() == DialogResult.OK)
                    {
                        _dalFlow.LoadWorkFlow(fow.FlowId);
                    }
                    else
                    {
                        this.Close();
                        return;
                    }
                }
                else
                {
                    _dalFlow.LoadWorkFlow(flowId);
                }

            }
            catch (Exception ex)
            {
                // Errors are reported and not rethrown, so the form is still created; LoadFlow
                // then returns early when TblMain is null or empty.
                MsgBox.ShowErrorMessage(ex.Message, "流程初始化");
            }
            finally
            {
                MsgBox.StopWaitDialog();
            }
        }
        
        /// <summary>
        /// Draws the flow loaded by the constructor once the form first appears, reporting any
        /// error in a message box rather than throwing.
        /// </summary>
        private void frmDesignerWorkFlow_Shown(object sender, EventArgs e)
        {
         
            try
            {
                LoadFlow();

            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "流程初始化");
            }
        }

        #endregion


        #region "2.0 加载与创建元素"

        /// <summary>
        /// 1.0 加载权限菜单
        /// </summary>
        private void LoadMenuList()
        {
            // The tree has two columns: the visible menu name, 150 wide, and the menu id with
            // width 0.
            List<BaseItemGridColumn> lstGridColumns = new List<BaseItemGridColumn>();
            lstGridColumns.Add(new BaseItemGridColumn("cmenuname", "功能名称", 150));
            lstGridColumns.Add(new BaseItemGridColumn("cmenuid", "菜单ID", 0));
            tlMenu.CreateTreeColumn(lstGridColumns);

            // All menus the logged-in user may use come back in one table. igrade is the depth:
            // top-level rows have igrade 0 and are shown in iorder.
            DataTable tblMenu = _dalFlow.LoadUserAllMenuList(LoginInformation.LoginUserId);
            DataRow[] rowMenus = tblMenu.Select("igrade=0", "iorder");
            TreeListNode node = null;
            foreach (DataRow row in rowMenus)
            {
                node = tlMenu.AppendNode(new object[] { TypeConvert.ToString(row["cmenuname"]), TypeConvert.ToString(row["cmenuid"]) }, -1);
                // Top-level nodes use image 10 (folder_stuffed.png) and state image 11
                // (folder_modernist_opened.png). Unlike child nodes, they get no Tag.
                node.ImageIndex = node.SelectImageIndex = 10;
                node.StateImageIndex = 11;

                //5.0 加载该菜单下的子菜单
                AppendToSubItem(tblMenu, "cmenuid like '" + TypeConvert.ToString(row["cmenuid"]) + "%'", 1, node);
            }
        }

        /// <summary>
        ///  5.0 递归加载子菜单
        /// </summary>
        private void AppendToSubItem(DataTable tblMenu, string filterSql, int grade, TreeListNode parentNode)
        {
            // Children are found by id prefix plus the next grade, not by cparentmenuid, and are
            // sorted by cparentmenuid then iorder. For example, filterSql "cmenuid like '01%'"
            // with grade 1 becomes "cmenuid like '01%' and igrade=1". An empty filter becomes just
            // " igrade=1".
            DataRow[] rowMenus = tblMenu.Select(filterSql + (filterSql.Length>0? " and":"") + " igrade=" + grade.ToString(), "cparentmenuid, iorder");
            // No rows at this grade under the prefix ends this branch of the recursion.
            if (rowMenus.Length == 0)
            {
                return;
            }

            TreeListNode node = null;
            try
            {
                foreach (DataRow row in rowMenus)
                {
                    node = tlMenu.AppendNode(new object[] { TypeConvert.ToString(row["cmenuname"]), TypeConvert.ToString(row["cmenuid"]) }, parentNode);
                    // The Tag carries the menu id that AddMenuToFlow and the double-click handler
                    // read when creating a menu item.
                    node.Tag = row["cmenuid"];
                    // Rows flagged bendgrade are leaves: they get image 8 (PrintSetup.png) and no
                    // recursion. Other rows are treated as folders and searched one grade deeper
                    // under their own id prefix.
                    if (TypeConvert.ToBool(row["bendgrade"]))
                    {
                        node.ImageIndex = 8;
                        node.SelectImageIndex = 8;
                    }
                    else
                    {
                        node.ImageIndex = node.SelectImageIndex = 10;
                        node.StateImageIndex = 11;
                        //递归加载该节点下的子节点
                        AppendToSubItem(tblMenu, "cmenuid like '" + TypeConvert.ToString(row["cmenuid"]) + "%'", grade + 1, node);
                    }
                }
            }
            catch
            {
                // Rethrows unchanged, so a failed Select or AppendNode reaches LoadMenuList and
                // then the constructor's catch.
                throw;
            }
        }

        /// <summary>
        /// 7.0 打开流程设计
        /// </summary>
        private void OpenFlow()
        {
            // Lets the user pick another flow, offers to save the current one, then loads and
            // draws the chosen flow; a disposed or cancelled picker changes nothing.
            frmOpenWorkFlow fow = new frmOpenWorkFlow(_dalFlow);
            if (fow.IsDisposed)
            {
                return;
            }
            if (fow.ShowDialog() == DialogResult.OK)
            {
                // If the user chose to save and the save failed, the current flow stays loaded so
                // its edits are not lost.
                if (!TrySaveFlow())
                {
                    return;
                }
                // Replaces TblMain and TblItem with the chosen flow; LoadFlow then rebuilds the
                // canvas from them.
                _dalFlow.LoadWorkFlow(fow.FlowId);
                LoadFlow();//加载新打开的流程
            }
        }

        /// <summary>
        /// 8.0 加载流程图
        /// </summary>
        private void LoadFlow()
        {
            // With no flow loaded, the canvas and title are left as they are.
            if (_dalFlow.TblMain == null || _dalFlow.TblMain.Rows.Count == 0)
            {
                return;
            }
            DataRow flowRow = _dalFlow.TblMain.Rows[0];//加载流程中的元素
            // BeginInit and EndInit bracket the rebuild; EndInit sits in finally so it runs even
            // when creating an item throws.
            dsgFlow.BeginInit();
            try
            {
                // Removes the previous flow's controls so only items of the loaded TblItem remain
                // on the canvas.
                dsgFlow.ClearControls();//清除设计中窗体中现有的元素

                //添加标题
                lblTitle.Text = "   流程图 - " + TypeConvert.ToString(flowRow["cflowname"]);
                CreateFlowItems(false);
                // The canvas has just been built from the tables, so there is nothing unsaved.
                _hasChangeItem = false;//保存后设为未变化标志
               
            }
            catch
            {
                throw;
            }
            finally
            {
                dsgFlow.EndInit();
            }
            
        }

        /// <summary>
        /// 8.1 按当前选择的流程刷新
        /// </summary>
        private void ReLoadFlow()
        {
            if (_dalFlow.TblMain == null || _dalFlow.TblMain.Rows.Count == 0)
            {
                return;
            }
            try
            {
                // Reloads by the current row's iflowid. This does not call TrySaveFlow, so unsaved
                // canvas edits are dropped without a prompt.
                _dalFlow.LoadWorkFlow(TypeConvert.ToInt(_dalFlow.TblMain.Rows[0]["iflowid"]));
                LoadFlow();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "读取流程");
            }
        }

        /// <summary>
        /// 9.0 创建流程图元素
        /// </summary>
        private void CreateFlowItems(bool checkExistText)
        {
            // Only rows of section 'F' are drawn, in itabindex order, so controls are created in
            // stored tab order.
            DataRow[] itemRows = _dalFlow.TblItem.Select("citemsection='F'", "itabindex");
            foreach (DataRow row in itemRows)
            {
                // iitemtype selects the control: 0 menu button, 1 line, 2 arrow, 3 label or
                // picture. Any other value is skipped.
                switch (TypeConvert.ToInt(row["iitemtype"]))
                {
                    case 0:
                        CreateMenuItem(row);
                        break;
                    case 1:
                        // A stored colour is used unless it is zero, which falls back to LightSteelBlue.
                        dsgFlow.CreateLine(GetItemControlName(TypeConvert.ToInt(row["iitemid"])), new Point(TypeConvert.ToInt(row["icox"]), TypeConvert.ToInt(row["icoy"])),
                            new Size(TypeConvert.ToInt(row["iwidth"]), TypeConvert.ToInt(row["iheight"])), TypeConvert.ToInt(row["iforecolor"]) != 0 ? Color.FromArgb(TypeConvert.ToInt(row["iforecolor"])) : Color.LightSteelBlue);
                        break;
                    case 2:
                        // The arrow takes its direction from iarrowdirect cast to ArrowDirectEnum
                        // and its line width from ilinewidth. A zero iforecolor again falls back
                        // to LightSteelBlue.
                        dsgFlow.CreateArrow(GetItemControlName(TypeConvert.ToInt(row["iitemid"])), new Point(TypeConvert.ToInt(row["icox"]), TypeConvert.ToInt(row["icoy"])),
                            new Size(TypeConvert.ToInt(row["iwidth"]), TypeConvert.ToInt(row["iheight"])), (ArrowDirectEnum)TypeConvert.ToInt(row["iarrowdirect"]), TypeConvert.ToInt(row["ilinewidth"]), TypeConvert.ToInt(row["iforecolor"]) != 0 ? Color.FromArgb(TypeConvert.ToInt(row["iforecolor"])) : Color.LightSteelBlue);
                        break;
                    case 3:
                        CreateOtherItem(row);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 9.1 创建菜单元素
        /// </summary>
        private void CreateMenuItem(DataRow row)
        {
            // A flagged row names a built-in resource image. Otherwise the bytes come from the row
            // or from the stored image index.
            Image image = null;
            string imageName = string.Empty;
            if (TypeConvert.ToBool(row["bresourceimage"]))
            {
                imageName = TypeConvert.ToString(row["cresourceimagename"]);
                image = GetResourceImage(imageName);
            }
            else
            {
                byte[] imgData = GetImageFromDB(row);
                if (imgData != null)
                {
                    image = TypeConvert.BytetoImage(imgData);
                }
            }
            //没有读到图标，就用通的水壶显示
            if (image == null)
            {
                // When neither source yields an image, the built-in common_fun resource is shown,
                // so a menu button always gets an image.
                image = global::TALVITOR.Win.DesignerWorkFlow.WorkFlowResource.common_fun;
            }
            // The control name comes from iitemid, which is how later canvas events find this row
            // again.
            dsgFlow.CreateMenuButton(GetItemControlName(TypeConvert.ToInt(row["iitemid"])), new Point(TypeConvert.ToInt(row["icox"]), TypeConvert.ToInt(row["icoy"])),
                new Size(TypeConvert.ToInt(row["iwidth"]), TypeConvert.ToInt(row["iheight"])), TypeConvert.ToString(row["cmenuid"]), TypeConvert.ToString(row["citemname"]), TypeConvert.ToString(row["citemcaption"]),
                image, imageName, TypeConvert.ToInt(row["iimgindex"]));
        }

        /// <summary>
        /// 9.2 创建其他表单设计元素
        /// </summary>
        private void CreateOtherItem(DataRow row)
        {
            // A row is treated as a picture when iimgindex is above 0 or pimage holds bytes. For
            // example, iimgindex 0 with a null pimage becomes a text label built from ctext.
            if (TypeConvert.ToInt(row["iimgindex"]) > 0 || row["pimage"] != DBNull.Value)
            {
                // FTP pictures: iimgindex selects the FTP resource row. If that lookup returns
                // null, no control is created for this item.
                if (TypeConvert.ToBool(row["bimgfromftp"]))
                {
                    int imgIndex = TypeConvert.ToInt(row["iimgindex"]);
                    DataRow ftpRow = _dalFlow.GetFTPResouceItem(imgIndex);
                    if (ftpRow != null)
                    {
                        if (_ftpHelper == null)
                        {
                            _ftpHelper = new FTPHelper();
                        }
                        // The canvas back colour is passed along with the resource's table name,
                        // class and extension.
                        Image image = _ftpHelper.GetFTPImage(imgIndex, ftpRow["ctablename"].ToString(), ftpRow["cclass"].ToString(), TypeConvert.ToString(ftpRow["cextname"]), dsgFlow.BackColor, false);
                        dsgFlow.CreateFTPImage(GetItemControlName(TypeConvert.ToInt(row["iitemid"])), image, imgIndex, new Point(TypeConvert.ToInt(row["icox"]), TypeConvert.ToInt(row["icoy"])),
                            new Size(TypeConvert.ToInt(row["iwidth"]), TypeConvert.ToInt(row["iheight"])), TypeConvert.ToBool(row["bStretch"]));
                    }
                }
                else
                {
                    // Stored pictures: if neither pimage nor the indexed image yields bytes, the
                    // item is not drawn.
                    byte[] imgData = GetImageFromDB(row);
                    if (imgData != null)
                    {
                        dsgFlow.CreateImage(GetItemControlName(TypeConvert.ToInt(row["iitemid"])), imgData, TypeConvert.ToInt(row["iimgindex"]),
                            new Point(TypeConvert.ToInt(row["icox"]), TypeConvert.ToInt(row["icoy"])), new Size(TypeConvert.ToInt(row["iwidth"]), TypeConvert.ToInt(row["iheight"])), TypeConvert.ToBool(row["bStretch"]));
                    }
                }
            }
            else
            {
                // Labels use the stored font family, alignment and colour, and a zero iforecolor
                // falls back to Black.
                dsgFlow.CreateLabel(GetItemControlName(TypeConvert.ToInt(row["iitemid"])),
                    TypeConvert.ToString(row["ctext"]), new Point(TypeConvert.ToInt(row["icox"]), TypeConvert.ToInt(row["icoy"])),
                    new Size(TypeConvert.ToInt(row["iwidth"]), TypeConvert.ToInt(row["iheight"])), TypeConvert.ToString(row["cfontfamily"]), TypeConvert.ToInt(row["itextalign"]), TypeConvert.ToInt(row["iforecolor"]) != 0 ? Color.FromArgb(TypeConvert.ToInt(row["iforecolor"])) : Color.Black);
            }
        }

        /// <summary>
        /// 9.3 获取图片的字节数组
        /// </summary>
        private byte[] GetImageFromDB(DataRow row)
        {
            // Inline pimage bytes take priority. Only when the column is DBNull is the shared
            // image fetched by iimgindex, and that result may be null.
            object imageObj = row["pimage"];
            if (imageObj == DBNull.Value)
            {
                return _dalFlow.GetOrderImage(TypeConvert.ToInt(row["iimgindex"]));
            }
            else
            {
                return (byte[])imageObj;
            }
        }

        /// <summary>
        /// 11.0 由项目标识号获取控件名称
        /// </summary>
        public string GetItemControlName(int itemID)
        {
            // Naming rule for every item type, not only labels: item 42 becomes "label_42".
            // GetItemControlIndex reverses it.
            return "label_" + itemID.ToString();
        }
        /// <summary>
        /// 11.1 由控件名称获取项目标识号
        /// </summary>
        public int GetItemControlIndex(string controlName)
        {
            // Drops the first six characters and converts the rest: "label_42" gives 42. Names of
            // six characters or fewer give 0. The prefix itself is not checked.
            if (controlName.Length <= 6)
            {
                return 0;
            }
            return TypeConvert.ToInt(controlName.Substring(6));
        }

        /// <summary>
        /// 17.0 获取资源中内置的图片
        /// </summary>
        private Image GetResourceImage(string imgName)
        {
            // Looks the name up in the WorkFlowResource resources of this assembly;
            // ResourceManager.GetObject returns null for a name that is not found.
            System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("TALVITOR.Win.DesignerWorkFlow.WorkFlowResource", typeof(WorkFlowResource).Assembly);
            return (Image)resManager.GetObject(imgName);
        }

        #endregion

        #region "4.0 创建元素"

        /// <summary>
        /// 17.0 把左边的功能菜单添加到流程图中
        /// </summary>
        private void AddMenuToFlow()
        {
            // Adds the focused tree node as a menu button. Without a focused node nothing happens.
            if (tlMenu.FocusedNode == null)
            {
                return;
            }
            // Nodes with children are folders and are refused with a message. A node without
            // children is accepted even if it was not flagged bendgrade.
            if (tlMenu.FocusedNode.Nodes.Count > 0)
            {
                MsgBox.ShowErrorMessage("不能添加文件夹到流程中，请选择功能菜单！", "编辑流程");
                return;
            }
            // The id comes from the node's Tag, which AppendToSubItem sets on child-level nodes.
            string menuId = TypeConvert.ToString(tlMenu.FocusedNode.Tag);
            string menuName = tlMenu.FocusedNode.GetDisplayText(0);

            CreateNewMenuItem(menuId, menuName);
        }

        /// <summary>
        /// 17.1 创建菜单
        /// </summary>
        public void CreateNewMenuItem(string menuId, string menuName)
        {
            // A flow must be loaded, because the new row needs the flow's iflowid.
            if (_dalFlow.TblMain == null || _dalFlow.TblMain.Rows.Count == 0)
            {
                return;
            }

            // dsgFlow supplies a template button with caption, position, size and possibly an
            // image; a null result adds nothing.
            CLMenuButton button = dsgFlow.CreateNewMenuButtonItem(menuId, menuName);
            if (button == null)
            {
                return;
            }
            // The new id is one past the current maximum; for example, ids 3 and 7 give 8. The
            // same rule is used for arrows, lines and other items.
            int itemId = TypeConvert.ToInt(_dalFlow.TblItem.Compute("max(iitemid)", "")) + 1;
            DataRow flowRow = _dalFlow.TblMain.Rows[0];


            DataRow row = _dalFlow.TblItem.NewRow();
            row["iflowid"] = flowRow["iflowid"];
            row["citemsection"] = "F";
            row["iitemid"] = itemId;
            row["cmenuid"] = menuId;
            row["citemname"] = menuName;
            row["citemcaption"] = button.Text;
            // The tab index starts equal to the new id, so the item sorts after the existing ones
            // at the next load.
            row["itabindex"] = itemId;
            row["iitemtype"] = 0;
            row["icox"] = button.Left;
            row["icoy"] = button.Top;
            row["iwidth"] = button.Width;
            row["iheight"] = button.Height;
            // With no image on the template, the menu's resource image name is looked up, shown on
            // the button and stored with bresourceimage true, the same path CreateMenuItem reads
            // back.
            if (button.Image == null)
            {
                string imageName = _dalFlow.GetMenuImageName(menuId);
                Image image = null;
                if (imageName.Length > 0)
                {
                    image = GetResourceImage(imageName);
                }
                button.ImageNameInFileResource = imageName;
                button.Image = image;

                row["bresourceimage"] = true;
                row["cresourceimagename"] = imageName;
            }
            else
            {
                // bresourceimage is false here, so CreateMenuItem later reads the image from
                // pimage or iimgindex.
                row["bresourceimage"] = false;
                // An image index above zero refers to a stored image, so no bytes are kept inline.
                // Otherwise the image's bytes go into pimage.
                if (button.ImageIndexInDBResource > 0)
                {

                    row["iimgindex"] = button.ImageIndexInDBResource;
                    row["pimage"] = DBNull.Value;

                }
                else
                {
                    row["iimgindex"] = 0;
                    row["pimage"] = TypeConvert.ImagetoByte(button.Image);
                }
            }
            // The row goes into TblItem before the real control is created; the template's
            // location, size, caption and image are copied to that control.
            _dalFlow.TblItem.Rows.Add(row);
            //最后在设计面板中添加菜单
            Control ctrl = dsgFlow.CreateMenuButton(GetItemControlName(itemId), button.Location, button.Size,
            menuId, menuName, button.Text, button.Image, button.ImageNameInFileResource, button.ImageIndexInDBResource);
            // The new control is selected so it can be moved or edited straight away.
            if (ctrl != null)
            {
                dsgFlow.SelectControl(ctrl);
            }
            _hasChangeItem = true;
        }

        /// <summary>
        /// 17.3 添加箭头
        /// </summary>
        public void CreateNewArrowItem()
        {
            if (_dalFlow.TblMain == null || _dalFlow.TblMain.Rows.Count == 0)
            {
                return;
            }

            // Adds an arrow from a template supplied by dsgFlow, storing its position, size,
            // colour, line width and direction so CreateFlowItems can rebuild it.
            CLArrow arrow = dsgFlow.CreateNewArrowItem();
            if (arrow == null)
            {
                return;
            }


            int newItemId = TypeConvert.ToInt(_dalFlow.TblItem.Compute("max(iitemid)", "")) + 1;
            DataRow flowRow = _dalFlow.TblMain.Rows[0];

            DataRow row = _dalFlow.TblItem.NewRow();
            row["iflowid"] = flowRow["iflowid"];
            row["citemsection"] = "F";
            row["iitemid"] = newItemId;
            row["citemname"] = GetItemControlName(newItemId);
            row["itabindex"] = newItemId;
            row["iitemtype"] = 2;

            row["icox"] = arrow.Left;
            row["icoy"] = arrow.Top;
            row["iwidth"] = arrow.Width;
            row["iheight"] = arrow.Height;
            // Colour is stored as an ARGB int. When a flow loads, a value of 0 is read as unset
            // and replaced by LightSteelBlue.
            row["iforecolor"] = arrow.ForeColor.ToArgb();
            row["ilinewidth"] = arrow.LineWidth;
            row["iarrowdirect"] = (int)arrow.ArrowDirect;
            _dalFlow.TblItem.Rows.Add(row);

            //最后在设计面板中添加
            Control ctrl = dsgFlow.CreateArrow(GetItemControlName(newItemId), arrow.Location, arrow.Size, arrow.ArrowDirect, arrow.LineWidth, arrow.ForeColor);
            if (ctrl != null)
            {
                dsgFlow.SelectControl(ctrl);
            }
            _hasChangeItem = true;
        }
        /// <summary>
        /// 17.4 添加线
        /// </summary>
        public void CreateNewLineItem()
        {
            if (_dalFlow.TblMain == null || _dalFlow.TblMain.Rows.Count == 0)
            {
                return;
            }

            // Adds a line the same way as an arrow, without direction or line width, using item
            // type 1.
            CLLine line = dsgFlow.CreateNewLineItem();
            if (line == null)
            {
                return;
            }

            int newItemId = TypeConvert.ToInt(_dalFlow.TblItem.Compute("max(iitemid)", "")) + 1;
            DataRow flowRow = _dalFlow.TblMain.Rows[0];

            DataRow row = _dalFlow.TblItem.NewRow();
            row["iflowid"] = flowRow["iflowid"];
            row["citemsection"] = "F";
            row["iitemid"] = newItemId;
            row["citemname"] = GetItemControlName(newItemId);
            row["itabindex"] = newItemId;
            row["iitemtype"] = 1;

            row["icox"] = line.Left;
            row["icoy"] = line.Top;
            row["iwidth"] = line.Width;
            row["iheight"] = line.Height;
            row["iforecolor"] = line.ForeColor.ToArgb();


            _dalFlow.TblItem.Rows.Add(row);

            //最后在设计面板中添加
            Control ctrl = dsgFlow.CreateLine(GetItemControlName(newItemId), line.Location, line.Size, line.ForeColor);
            if (ctrl != null)
            {
                dsgFlow.SelectControl(ctrl);
            }
            _hasChangeItem = true;
        }

        private void CreateNewOtherItem()
        {
            if (_dalFlow.TblMain == null || _dalFlow.TblMain.Rows.Count == 0)
            {
                return;
            }

            // The argument is true except for MY_DESKTOP flows, so dsgFlow is told whether this is
            // a desktop flow when building the label or picture template.
            Control ctrl = dsgFlow.CreateNewOtherItem(_dalFlow.FlowType!=WorkFlowType.MY_DESKTOP);
            if (ctrl == null)
            {
                return;
            }


            int newItemId = TypeConvert.ToInt(_dalFlow.TblItem.Compute("max(iitemid)", "")) + 1;
            DataRow flowRow = _dalFlow.TblMain.Rows[0];

            DataRow row = _dalFlow.TblItem.NewRow();
            row["iflowid"] = flowRow["iflowid"];
            row["citemsection"] = "F";
            row["iitemid"] = newItemId;
            row["citemname"] = GetItemControlName(newItemId);
            row["itabindex"] = newItemId;
            row["iitemtype"] = 3;

            row["icox"] = ctrl.Left;
            row["icoy"] = ctrl.Top;
            row["iwidth"] = ctrl.Width;
            row["iheight"] = ctrl.Height;
            // A label stores its font, text, colour, alignment and border. Any other control is
            // cast to CLPictureBox and stores stretch, image and border.
            if (ctrl is CLLabelSimple)
            {
                row["cfontfamily"] = FontHelper.GetFontFamily(ctrl.Font);
                row["ctext"] = ctrl.Text;
                row["iforecolor"] = ctrl.ForeColor.ToArgb();
                row["itextalign"] = (int)((CLLabelSimple)ctrl).TextAlign;
                row["iborder"] = ((CLLabelSimple)ctrl).BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle ? 1 : 0;
            }
            else
            {
                CLPictureBox pcbPicture = (CLPictureBox)ctrl;
                row["bstretch"] = pcbPicture.Properties.SizeMode == DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                // A picture with an image index above 0 is stored by reference together with its
                // FTP flag. Otherwise its bytes go into pimage with index 0, matching the test in
                // CreateOtherItem.
                if (pcbPicture.ImageIndex > 0)
                {
                    row["iimgindex"] = pcbPicture.ImageIndex;
                    row["bimgfromftp"] = pcbPicture.ImgResourceFromFTP;
                    row["pimage"] = DBNull.Value;
                }
                else
                {
                    row["iimgindex"] = 0;
                    row["pimage"] = TypeConvert.ImagetoByte(pcbPicture.Image);
                }


                // A Simple border is stored as 1 and any other style as 0; labels use FixedSingle
                // the same way.
                row["iborder"] = ((CLPictureBox)ctrl).BorderStyle == DevExpress.XtraEditors.Controls.BorderStyles.Simple ? 1 : 0;
            }



            _dalFlow.TblItem.Rows.Add(row);

            //最后在设计面板中添加
            Control ctrlAdded = null;
            if (ctrl is CLLabelSimple)
            {
                ctrlAdded = dsgFlow.CreateLabel(GetItemControlName(newItemId), ctrl.Text, ctrl.Location,
                    ctrl.Size, FontHelper.GetFontFamily(ctrl.Font), (int)((CLLabelSimple)ctrl).TextAlign, ctrl.ForeColor);
            }
            else
            {
                // The template picture box is disposed at the end of this block, after the canvas
                // control has been created from its image and settings.
                using (CLPictureBox pcbPicture = ctrl as CLPictureBox)
                {
                    if (pcbPicture.ImgResourceFromFTP)
                    {
                        ctrlAdded = dsgFlow.CreateFTPImage(GetItemControlName(newItemId), pcbPicture.Image, pcbPicture.ImageIndex, ctrl.Location, ctrl.Size, pcbPicture.Properties.SizeMode == DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch);
                    }
                    else
                    {
                        ctrlAdded = dsgFlow.CreateImage(GetItemControlName(newItemId), TypeConvert.ImagetoByte(pcbPicture.Image), pcbPicture.ImageIndex, ctrl.Location, ctrl.Size, pcbPicture.Properties.SizeMode == DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch);
                    }
                }
            }
            if (ctrlAdded != null)
            {
                dsgFlow.SelectControl(ctrlAdded);
            }
            _hasChangeItem = true;
        }
        #endregion

        #region "5.0 保存与移动单据卡片"

        /// <summary>
        /// 19.0 保存
        /// </summary>
        private bool TrySaveFlow()
        {
            // Returns true to let the caller go on and false to stop it. No unsaved edits, or the
            // user answering No, gives true with nothing saved. A failed save shows the error and
            // gives false.
            if (_hasChangeItem)
            {
                if (MsgBox.ShowQuestionMessage("流程已经被变更，是否要保存？", "保存") == DialogResult.No)
                {
                    return true;
                }
                try
                {
                    return SaveFlow();
                }
                catch (Exception ex)
                {
                    MsgBox.ShowErrorMessage(ex.Message, "保存");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 19.0 保存流程设计
        /// </summary>
        private bool SaveFlow()
        {
            // With no flow loaded there is nothing to write, which counts as success.
            if (_dalFlow.TblMain == null || _dalFlow.TblMain.Rows.Count == 0)
            {
                return true;
            }

            DataRow flowRow = _dalFlow.TblMain.Rows[0];
            // UpdateData runs inside a transaction. On success the flags change only after commit.
            // On failure it rolls back and rethrows to the caller, which shows the message.
            _dalFlow.BeginTran();
            try
            {
                _dalFlow.UpdateData();
                _dalFlow.CommitTran();
                _hasChange = true;
                _hasChangeItem = false;
                return true;
            }
            catch
            {
                _dalFlow.RollbackTran();
                throw;
            }
        }


        /// <summary>
        /// 23.0 新增显示面板
        /// </summary>
        private void AddFlow()
        {
            // Creates a new flow from the property dialog's answers, then loads and draws it in
            // place of the current one.
            frmWorkFlowProperty fwp = new frmWorkFlowProperty(_dalFlow, true);
            if (fwp.IsDisposed)
            {
                return;
            }
            if (fwp.ShowDialog() == DialogResult.OK)
            {
                if (!TrySaveFlow())
                {
                    return;
                }
                // The last argument is true exactly when no user is given (UserId 0) and RoleCode
                // is empty.
                int flowId = _dalFlow.AddNewWorkFlow(fwp.FlowName, fwp.SubId, fwp.ShowOrderIndex, fwp.UserId, fwp.RoleCode, fwp.UserId==0 && fwp.RoleCode.Length==0);
                _dalFlow.LoadWorkFlow(flowId);
                LoadFlow();
                _hasChange = true;
            }
        }

        /// <summary>
        /// 31.0 复制现在的卡片
        /// </summary>
        private void CopyAndAddFlow()
        {
            if (_dalFlow.TblMain == null || _dalFlow.TblMain.Rows.Count == 0)
            {
                return;
            }
            // Same dialog as AddFlow, but the new flow is created as a copy of the current flow's
            // iflowid.
            frmWorkFlowProperty fwp = new frmWorkFlowProperty(_dalFlow, true);
            if (fwp.IsDisposed)
            {
                return;
            }
            if (fwp.ShowDialog() == DialogResult.OK)
            {
                if (!TrySaveFlow())
                {
                    return;
                }
                // Copying starts from the flow as stored in the database, so canvas edits not
                // saved at the question above are not part of the copy.
                int flowId = _dalFlow.CopyAndAddNewWorkFlow(TypeConvert.ToInt(_dalFlow.TblMain.Rows[0]["iflowid"]), fwp.FlowName, fwp.SubId, fwp.ShowOrderIndex, fwp.UserId, fwp.RoleCode, fwp.UserId==0 && fwp.RoleCode.Length ==0);
                _dalFlow.LoadWorkFlow(flowId);
                LoadFlow();
                _hasChange = true;
            }
        }

        /// <summary>
        /// 21.0 设置流程属性
        /// </summary>
        private void SetFlowProperty()
        {
            if (_dalFlow.TblMain == null || _dalFlow.TblMain.Rows.Count == 0)
            {
                return;
            }
            // Edits the current flow's settings in memory only; they reach the database with the
            // next SaveFlow.
            frmWorkFlowProperty fwp = new frmWorkFlowProperty(_dalFlow, false);
            if (fwp.IsDisposed)
            {
                return;
            }
            if (fwp.ShowDialog() == DialogResult.OK)
            {
                DataRow flowRow = _dalFlow.TblMain.Rows[0];
                flowRow["cflowname"] = fwp.FlowName;
                flowRow["bstopflag"] = fwp.StopFlag;
                flowRow["iindex"] = fwp.ShowOrderIndex;
                // An empty SubId or RoleCode is stored as DBNull, and a UserId of 0 or less also
                // becomes DBNull.
                flowRow["csubid"] = fwp.SubId.Length <= 0 ? DBNull.Value : (object)fwp.SubId;
                flowRow["crolecode"] = fwp.RoleCode.Length <= 0 ? DBNull.Value : (object)fwp.RoleCode;
                flowRow["iuserid"]=fwp.UserId >0? (object)fwp.UserId : DBNull.Value;
                // Marks the flow as changed so that leaving or closing offers to save these
                // settings.
                _hasChangeItem = true;
            }
        }

        /// <summary>
        /// 23.0 删除单据卡片所有的设计
        /// </summary>
        private void DeleteFlow()
        {

            if (_dalFlow.TblMain == null || _dalFlow.TblMain.Rows.Count == 0)
            {
                return;
            }
            // Flows marked bsystem cannot be deleted; the message points the user to settings to
            // stop them instead.
            if (TypeConvert.ToBool(_dalFlow.TblMain.Rows[0]["bsystem"]))
            {
                MsgBox.ShowErrorMessage(_dalFlow.TblMain.Rows[0]["cflowname"].ToString() + "是系统流程不允许删除,但是你可以到设置中停用！", "删除流程");
                return;
            }
            // A flow whose name equals this fixed desktop name is also refused.
            if (_dalFlow.TblMain.Rows[0]["cflowname"].ToString() == "我的桌面")
            {
                MsgBox.ShowErrorMessage("我的桌面不允许删除！", "删除流程");
                return;
            }
            if (DialogResult.No == MsgBox.ShowQuestionMessage("确定要删除该流程吗?", "删除流程"))
            {
                return;
            }

            try
            {
                // Deletes directly in the database. _hasChangeItem is then cleared so the OpenFlow
                // call below does not offer to save the deleted flow.
                _dalFlow.DeleteWorkFlow(TypeConvert.ToInt(_dalFlow.TblMain.Rows[0]["iflowid"]));
                _hasChange = true;
                _hasChangeItem = false;
                MsgBox.ShowInformationMessage("删除成功，请打开其他流程进行设计！", this.Text);
                OpenFlow();
                // The form closes only when no flow is loaded after the picker.
                if (_dalFlow.TblMain == null || _dalFlow.TblMain.Rows.Count == 0)
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "删除流程");
            }
        }
        

        #endregion

        #region "6.0 菜单点击事件"

        /// <summary>
        /// 10.0 流程菜单树折叠
        /// </summary>
        private void tlFlow_AfterCollapse(object sender, NodeEventArgs e)
        {
            // Nodes whose state image is not 8 switch all three images to index 10, the closed
            // folder picture, on collapse.
            if (e.Node.StateImageIndex != 8)
            {
                e.Node.ImageIndex = 10;
                e.Node.StateImageIndex = 10;
                e.Node.SelectImageIndex = 10;
            }
        }

        /// <summary>
        /// 10.1 流程菜单树展开
        /// </summary>
        private void tlFlow_AfterExpand(object sender, NodeEventArgs e)
        {
            // Expanding switches the same nodes to index 11, the opened folder picture.
            if (e.Node.StateImageIndex != 8)
            {
                e.Node.ImageIndex = 11;
                e.Node.StateImageIndex = 11;
                e.Node.SelectImageIndex = 11;
            }
        }

        private void tlFlow_AfterFocusNode(object sender, NodeEventArgs e)
        {
        }

        /// <summary>
        /// 16.1 在菜单左侧的树列表中右键打开菜单
        /// </summary>
        private void tlFlow_MouseClick(object sender, MouseEventArgs e)
        {
            // Right-clicking a node without children opens popupMenu1, whose only entry adds the
            // menu to the flow, at the click point in screen coordinates.
            TreeListHitInfo hi = tlMenu.CalcHitInfo(new Point(e.X, e.Y));

            if (hi.Node==null)
            {
                return;
            }
            if (e.Button == MouseButtons.Right && hi.Node.Nodes.Count==0)
            {
                popupMenu1.ShowPopup(tlMenu.PointToScreen(e.Location));
            }
        }

        #endregion

        #region "3.0 左边菜单菜单"

        /// <summary>
        /// 第1级菜单点击事件
        /// </summary>
        private void barManager1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Routes every bar and popup command by item name. Menu and toolbar twins share a
            // case, and any exception is shown with the form caption.
            try
            {
                switch (e.Item.Name)
                {

                    case "tbbAddMenuToFlow":
                    case "cm_AddMenuToFlow":
                        AddMenuToFlow();//添加选择的菜单到流程图中
                        break;

                    case "barNewArrow":
                    case "tbbNewArrow":
                        CreateNewArrowItem();
                        break;

                    case "barNewLine":
                    case "tbbNewLine":
                        CreateNewLineItem();
                        break;
                    case "tbbLabelItem":
                    case "barNewOtherItem":
                        CreateNewOtherItem();
                        break;

                    case "barItemProperty":
                    case "tbbSetItemProperty":
                        dsgFlow.SetItemProperty();
                        break;

                    case "barHiddenItem":
                    case "tbbHiddenItem":
                        dsgFlow.RemoveSelectedItem();
                        break;

                    case "barSetTabIndex":
                    case "tbbSetTabIndex":
                        SetTabIndex();
                        break;

                    case "barAlignLeft":
                    case "tbbAlignLeft":
                        // Alignment, sizing, spacing and z-order commands are passed to the canvas
                        // as standard designer commands.
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.AlignLeft);
                        break;

                    case "barAlignCenter":
                    case "tbbAlignCenter":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.AlignVerticalCenters);
                        break;

                    case "barAlignRight":
                    case "tbbAlignRight":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.AlignRight);
                        break;

                    case "barAlignTop":
                    case "tbbAlignTop":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.AlignTop);
                        break;

                    case "barAlignMiddle":
                    case "tbbAlignMiddle":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.AlignHorizontalCenters);
                        break;

                    case "barAlignBottom":
                    case "tbbAlignBottom":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.AlignBottom);
                        break;

                    case "barSizeToControlWidth":
                    case "tbbSizeToControlWidth":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.SizeToControlWidth);
                        break;

                    case "barSizeToControlHeight":
                    case "tbbSizeToControlHeight":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.SizeToControlHeight);
                        break;

                    case "barSizeToControlBoth":
                    case "tbbSizeToControlBoth":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.SizeToControl);
                        break;

                    case "barHorizSpaceMakeEqual":
                    case "tbbHorizSpaceMakeEqual":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.HorizSpaceMakeEqual);
                        break;

                    case "barVertSpaceMakeEqual":
                    case "tbbVertSpaceMakeEqual":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.VertSpaceMakeEqual);
                        break;

                    case "barBringToFront":
                    case "tbbBringToFront":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.BringToFront);
                        break;

                    case "barSendToBack":
                    case "tbbSendToBack":
                        dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.SendToBack);
                        break;

                    case "barSelectAllItems":
                        this.dsgFlow.SelectAll();
                        break;

                    case "barOpenFlow":
                    case "tbbOpenFlow":
                        OpenFlow();
                        break;

                    case "barNewFlow":
                    case "tbbNewFlow":
                    case "cm_NewFlow":
                        AddFlow();
                        break;

                    case "barSaveFlow":
                    case "tbbSaveFlow":
                        // An explicit save asks for confirmation first. A SaveFlow exception
                        // reaches the catch below. SaveFlow also returns true when no flow is
                        // loaded, so the success message shows then too.
                        if (MsgBox.ShowQuestionMessage("确定要保存流程设计吗？", "保存") == DialogResult.No)
                        {
                            return;
                        }
                        if (SaveFlow())
                        {
                            MsgBox.ShowInformationMessage("流程保存成功！", "保存");
                        }
                        break;

                    case "barFlowSettings":
                    case "tbbFlowSettings":
                    case "cm_FlowProperty":
                        SetFlowProperty();
                        break;

                    case "barCopyAndNewFlow":
                        CopyAndAddFlow();
                        break;

                    case "barDeleteFlow":
                        DeleteFlow();
                        break;

                    case "barRefresh":
                        // Refresh reloads from the database without TrySaveFlow, discarding
                        // unsaved edits.
                        ReLoadFlow();
                        break;

                    case "barExit":
                    case "tbbExit":
                        // Closing raises FormClosing, where TrySaveFlow can still cancel it.
                        this.Close();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }
        #endregion

        #region "17.0 设计主面板中的事件"

        //双击菜单创建菜单项目
        private void tlMenu_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A left double-click on a node without children adds it directly. The node is taken
            // from the cursor position, not the focused node, and folders are ignored without a
            // message.
            if (e.Button == MouseButtons.Left)
            {
                TreeListHitInfo hi = tlMenu.CalcHitInfo(tlMenu.PointToClient(MousePosition));
                if (hi.Node != null)
                {
                    if (hi.Node.Nodes.Count == 0)
                    {
                        string menuId = TypeConvert.ToString(hi.Node.Tag);
                        string menuName = hi.Node.GetDisplayText(0);
                        CreateNewMenuItem(menuId, menuName);
                    }
                }
            }
        }


        /// <summary>
        /// 按几个快捷键来操纵可双击项目
        /// </summary>
        private void frmDesingerFlow_KeyUp(object sender, KeyEventArgs e)
        {
           
            // KeyPreview is set on the form, so keys pressed anywhere in it reach the canvas
            // through DoKeyUp.
            this.dsgFlow.DoKeyUp(e);
        }


        //其他项目的移动，尺寸改变时，触发当前行的坐标和尺寸
        private void dsgFlow_AfterComponentLocationChange(object sender, EventArgs e)
        {
            // Writes the moved control's new position into its row; controls whose names map to no
            // item row are ignored.
            if (!(sender is Control))
            {
                return;
            }
            Control ctrl = sender as Control;
            DataRow row = _dalFlow.FindItemRow(GetItemControlIndex(ctrl.Name));
            if (row != null)
            {
                row["icox"] = ctrl.Left;
                row["icoy"] = ctrl.Top;
                _hasChangeItem = true;
            }
        }

        /// <summary>
        /// Writes the resized control's new width and height into its row, in the same way as a
        /// move.
        /// </summary>
        private void dsgFlow_AfterComponentSizeChange(object sender, EventArgs e)
        {
            if (!(sender is Control))
            {
                return;
            }
            Control ctrl = sender as Control;
            DataRow row = _dalFlow.FindItemRow(GetItemControlIndex(ctrl.Name));
            if (row != null)
            {
                row["iwidth"] = ctrl.Width;
                row["iheight"] = ctrl.Height;
                _hasChangeItem = true;
            }
        }

        /// <summary>
        /// 变化前处理，删除原控件对应的表格行
        /// </summary>
        private void dsgFlow_BeforeDeleteComponent(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs before the canvas removes the selection. It cancels when nothing is selected or
            // the user answers No.
            object[] ctrls = this.dsgFlow.Selection();
            if (ctrls == null || ctrls.Length == 0)
            {
                e.Cancel = true;
                return;
            }

            DataRow row = null;
            if (DialogResult.No == MsgBox.ShowQuestionMessage("确定要删除所选的项目吗？", this.lblTitle.Text.Trim()))
            {
                e.Cancel = true;
                return;
            }

            foreach (object ctrl in ctrls)
            {
                if (ctrl is Control)
                {
                    row = _dalFlow.FindItemRow(GetItemControlIndex((ctrl as Control).Name));
                    if (row != null)
                    {
                        // DataRow.Delete marks a stored row for deletion at the next UpdateData
                        // and drops a row added since the last load outright.
                        row.Delete();
                    }
                }
            }
            _hasChangeItem = true;
        }
        /// <summary>
        /// 设置项目属性
        /// </summary>
        private void dsgFlow_AfterSetItemProperty(object sender, EventArgs e)
        {
            if (!(sender is Control))
            {
                return;
            }
            Control ctrl = sender as Control;
            // The control's position and size are copied into its row for every item type. Menu
            // buttons stop there, so caption and image edits on them are not written to the row.
            DataRow row = _dalFlow.FindItemRow(GetItemControlIndex(ctrl.Name));//找到相对应的数据行对象
            if (row == null)
            {
                return;
            }

            //公共属性尺寸与位置
            row["icox"] = ctrl.Left;
            row["icoy"] = ctrl.Top;
            row["iwidth"] = ctrl.Width;
            row["iheight"] = ctrl.Height;
            _hasChangeItem = true;

            #region "菜单按钮"
            if (ctrl is CLMenuButton)
            {
                return;
            }
            #endregion

            #region "箭头、直线、图片标签、文字标签"
            if (ctrl is CLArrow)
            {
                row["iarrowdirect"] = (int)((CLArrow)ctrl).ArrowDirect;
                row["ilinewidth"] = ((CLArrow)ctrl).LineWidth;
                row["iforecolor"] = ctrl.ForeColor.ToArgb();
            }
            else if (ctrl is CLLine)
            {
                row["iforecolor"] = ctrl.ForeColor.ToArgb();
            }
            else if (ctrl is CLLabelSimple || ctrl is CLPictureBox)
            {
                if (ctrl is CLLabelSimple)
                {
                    row["cfontfamily"] = FontHelper.GetFontFamily(ctrl.Font);
                    row["ctext"] = ctrl.Text;
                    row["iforecolor"] = ctrl.ForeColor.ToArgb();
                    row["itextalign"] = (int)((CLLabelSimple)ctrl).TextAlign;
                    row["iborder"] = ((CLLabelSimple)ctrl).BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle ? 1 : 0;
                }
                else
                {
                    CLPictureBox pcbPicture = (CLPictureBox)ctrl;
                    row["bstretch"] = pcbPicture.Properties.SizeMode == DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                    // As at creation, a picture with an index above 0 stores the reference and
                    // clears pimage; otherwise it stores the current image's bytes with index 0.
                    if (pcbPicture.ImageIndex > 0)
                    {
                        row["iimgindex"] = pcbPicture.ImageIndex;
                        row["pimage"] = DBNull.Value;
                    }
                    else
                    {
                        row["iimgindex"] = 0;
                        row["pimage"] = TypeConvert.ImagetoByte(pcbPicture.Image);
                    }
                    row["iborder"] = ((CLPictureBox)ctrl).BorderStyle == DevExpress.XtraEditors.Controls.BorderStyles.Simple ? 1 : 0;
                }
            }
            #endregion
        }

        /// <summary>
        /// 14.0 设置Tab键顺序
        /// </summary>
        private void SetTabIndex()
        {
            // Toggles tab-order mode. If tbbSetTabIndex is not pressed, both check buttons are
            // pressed. If it is, each canvas control's TabIndex is written to itabindex and both
            // buttons are released. The TabOrder command is sent in both cases.
            if (tbbSetTabIndex.Down)//第2下时开始设置
            {
                DataRow row = null;
                System.Windows.Forms.Control.ControlCollection cts = this.dsgFlow.GetControls();
                foreach (System.Windows.Forms.Control ct in cts)
                {
                    row = _dalFlow.FindItemRow(GetItemControlIndex(ct.Name));
                    if (row != null)
                    {
                        // itabindex is the sort key CreateFlowItems uses, so this order is the
                        // creation order at the next load.
                        row["itabindex"] = ct.TabIndex;
                        _hasChangeItem = true;
                    }
                }
                barSetTabIndex.Down = false;
                tbbSetTabIndex.Down = false;
            }
            else //初始的时候
            {
                barSetTabIndex.Down = true;
                tbbSetTabIndex.Down = true;
            }
            dsgFlow.GlobalInvoke(System.ComponentModel.Design.StandardCommands.TabOrder);
        }

        #endregion

        #region "21.0 退出时的过程"

        /// <summary>
        /// Offers to save unsaved edits and keeps the form open when the user chose to save and the
        /// save failed.
        /// </summary>
        private void frmDesignerWorkFlow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!TrySaveFlow())
            {
                e.Cancel = true;
            }
        }

        #endregion
    }
}
