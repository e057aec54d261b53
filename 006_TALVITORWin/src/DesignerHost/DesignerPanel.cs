/*
 * Hosts a Windows Forms design surface inside a user control, so controls can be placed, selected,
 * moved, resized, aligned and deleted on an embedded root form. The constructor builds a service
 * container, a DesignerHost over it and a MenuCommandService, then creates the root form through
 * the host and docks its root designer view into this control. Creation methods add each control
 * to that root form and then register it with the host under its name. Verbs, keyboard input and
 * public methods all route editing commands through the menu service's GlobalInvoke or the host's
 * selection service. Component changes are relayed as location and size events, except while the
 * _IsLoading flag is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.DesignerHost
{
    /// <summary>
    /// Summary description for DesignPanel.
    /// </summary>
    public class DesignerPanel : UserControl
    {
        /// <summary>
        /// Shared service container; the naming, UI, menu and (after the first AddToolboxItem call)
        /// toolbox services are registered here, and the selection service is looked up here by
        /// every selection-based method.
        /// </summary>
        ServiceContainer _serviceContainer;
        MenuCommandService _menuService;
        /// <summary>
        /// Designer host built over _serviceContainer; its ComponentChanged event feeds
        /// OnComponentChanged, and Create* methods register their controls with it by name.
        /// </summary>
        DesignerHost _host;
        /// <summary>
        /// Root form of the design surface; every created control is added to its Controls
        /// collection, and GetControl looks names up there.
        /// </summary>
        Form _frmPanel;
        /// <summary>
        /// While true, OnComponentChanged relays nothing; it is set during InitDesigner and between
        /// BeginInit and EndInit.
        /// </summary>
        bool _IsLoading;
        /// <summary>
        /// Remains null until the first AddToolboxItem call creates and registers it.
        /// </summary>
        ToolboxService lstToolbox;
        System.ComponentModel.IContainer components;
        public event EventHandler AfterComponentLocationChange;
        public event EventHandler AfterComponentSizeChange;
        /// <summary>
        /// Raised by RemoveSelectedItem with this panel as sender; a handler that sets Cancel stops
        /// the deletion.
        /// </summary>
        public event CancelEventHandler BeforeDeleteComponent;
        /// <summary>
        /// When subscribed, it replaces the built-in property dialogs in SetItemProperty, and its
        /// sender is the selected control.
        /// </summary>
        public event CancelEventHandler CustomerSetItemProperty;
        public event EventHandler AfterSetItemProperty;

        public DesignerPanel()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Builds the designer only after InitializeComponent, so the root designer view is
            // added to an initialized control.
            this.InitDesigner();
        }
        private void InitDesigner()
        {
            // Suppresses change relays while the root form's own properties are being set below.
            _IsLoading = true;
            _serviceContainer = new ServiceContainer();

            // These services are registered before the DesignerHost is constructed over the same
            // container, so they can be found through it.
            _serviceContainer.AddService(typeof(INameCreationService), new NameCreationService());
            _serviceContainer.AddService(typeof(IUIService), new UIService(this));

            _host = new DesignerHost(_serviceContainer);
            // Relays property changes of designed components as the public location and size
            // events.
            _host.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);

            _menuService = new MenuCommandService(_host);
            _serviceContainer.AddService(typeof(IMenuCommandService), _menuService);
            // Every verb shares OnSetItemProperty, which tells them apart only by their Text, so a
            // label here must match a case label there exactly; the "-" entries match no case and
            // do nothing when invoked.
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("置于顶层", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("置于底层", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("-", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("大小相同", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("宽度相同", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("高度相同", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("-", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("左边对齐", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("居中对齐", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("右边对齐", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("-", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("顶部对齐", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("中间对齐", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("底部对齐", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("-", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("删除", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("-", new EventHandler(this.OnSetItemProperty)));
            _menuService.AddVerb(new System.ComponentModel.Design.DesignerVerb("属性", new EventHandler(this.OnSetItemProperty)));

            // Creating the root form through the host, not with new, means it is registered as a
            // component and gets the root designer used below.
            this._frmPanel = (Form)_host.CreateComponent(typeof(Form));
            this._frmPanel.Top = 0;
            this._frmPanel.Left = 0;
            // Clearing TopLevel is what lets the form be placed inside another control rather than
            // shown as its own window.
            this._frmPanel.TopLevel = false;
            this._frmPanel.Text = "";
            this._frmPanel.BackColor = Color.White;
            this._frmPanel.ControlBox = false;
            this._frmPanel.FormBorderStyle = FormBorderStyle.FixedSingle;
            this._frmPanel.AutoScroll = true;
            this._frmPanel.Dock = DockStyle.Fill;

            // Uses the root designer's view, not the form itself, as the visible surface, so
            // selection handles and drag editing work on it.
            IRootDesigner rootDesigner = (IRootDesigner)_host.GetDesigner(_frmPanel);
            Control view = (Control)rootDesigner.GetView(ViewTechnology.Default);
            view.Dock = DockStyle.Fill;
            this.Controls.Add(view);
            // Relays start only after the root form is fully configured.
            _IsLoading = false;
        }



        /// <summary>
        /// Adds a toolbox entry for the given type, creating and registering the toolbox service on
        /// the first call.
        /// </summary>
        public void AddToolboxItem(Type type)
        {
            // Lazy creation means IToolboxService exists in the container only after at least one
            // item has been added.
            if (this.lstToolbox == null)
            {
                this.lstToolbox = new ToolboxService();
                this._serviceContainer.AddService(typeof(IToolboxService), this.lstToolbox);
                this.lstToolbox.designPanel = this;
            }

            this.lstToolbox.AddToolboxItem(new ToolboxItem(type));
        }

        /// <summary>
        /// Forwards a component change to UpdateChangedItem only when not loading, the component
        /// and member are both known, and the component is a Control; other components are ignored.
        /// </summary>
        private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            if (!_IsLoading)
            {
                if (e.Component != null && e.Member != null)
                {
                    if (e.Component is Control)
                    {
                        Control ctl = (Control)e.Component;
                        this.UpdateChangedItem(ctl, e.Member.Name, e.NewValue);
                    }
                }
            }
        }

        /// <summary>
        /// Raises AfterComponentLocationChange for member "location" and AfterComponentSizeChange
        /// for "width" or "height", with the control as sender. The comparison is case-insensitive,
        /// so "Width" from the host and "width" from SizeControls both match. Any other member,
        /// including "Size", raises nothing, and NewValue is not used.
        /// </summary>
        private void UpdateChangedItem(Control ctl, String active_member, object NewValue)
        {
            switch (active_member.ToLower())
            {
                case "location":
                    if (AfterComponentLocationChange != null)
                        this.AfterComponentLocationChange(ctl, new EventArgs());
                    break;
                case "width":
                case "height":
                    if (this.AfterComponentSizeChange != null)
                        this.AfterComponentSizeChange(ctl, new EventArgs());
                    break;
            }
        }
        /// <summary>
        /// Maps a clicked verb's text to an action: most call a StandardCommands entry through the
        /// menu service, while delete and properties go through RemoveSelectedItem and
        /// SetItemProperty so their events are raised. Text with no matching case, such as the
        /// separators, is ignored.
        /// </summary>
        private void OnSetItemProperty(object sender, EventArgs e)
        {
            DesignerVerb verb = (DesignerVerb)sender;
            switch (verb.Text)
            {
                case "置于顶层":
                    this._menuService.GlobalInvoke(StandardCommands.BringToFront);
                    break;
                case "置于底层":
                    this._menuService.GlobalInvoke(StandardCommands.SendToBack);
                    break;
                case "大小相同":
                    this._menuService.GlobalInvoke(StandardCommands.SizeToControl);
                    break;
                case "宽度相同":
                    this._menuService.GlobalInvoke(StandardCommands.SizeToControlWidth);
                    break;
                case "高度相同":
                    this._menuService.GlobalInvoke(StandardCommands.SizeToControlHeight);
                    break;
                case "水平间距相同":
                    this._menuService.GlobalInvoke(StandardCommands.HorizSpaceMakeEqual);
                    break;
                case "垂直间距相同":
                    this._menuService.GlobalInvoke(StandardCommands.VertSpaceMakeEqual);
                    break;
                // Goes through RemoveSelectedItem rather than invoking Delete directly, so
                // BeforeDeleteComponent can cancel.
                case "删除":
                    this.RemoveSelectedItem();
                    break;
                case "属性":
                    this.SetItemProperty();
                    break;
                case "左边对齐":
                    this._menuService.GlobalInvoke(StandardCommands.AlignLeft);
                    break;
                case "居中对齐":
                    this._menuService.GlobalInvoke(StandardCommands.AlignVerticalCenters);
                    break;
                case "右边对齐":
                    this._menuService.GlobalInvoke(StandardCommands.AlignRight);
                    break;
                case "顶部对齐":
                    this._menuService.GlobalInvoke(StandardCommands.AlignTop);
                    break;
                case "中间对齐":
                    this._menuService.GlobalInvoke(StandardCommands.AlignHorizontalCenters);
                    break;
                case "底部对齐":
                    this._menuService.GlobalInvoke(StandardCommands.AlignBottom);
                    break;
                case "全选":
                    this._menuService.GlobalInvoke(StandardCommands.SelectAll);
                    break;
            }
        }
        /// <summary>
        /// Lets callers run any designer command, returning the menu service's result for that
        /// command.
        /// </summary>
        public bool GlobalInvoke(CommandID commandId)
        {
            return _menuService.GlobalInvoke(commandId);
        }
        /// <summary>
        /// Deletes the current selection unless a BeforeDeleteComponent handler cancels; with no
        /// subscriber it deletes at once.
        /// </summary>
        public void RemoveSelectedItem() 
        {
            if (BeforeDeleteComponent != null)
            {
                System.ComponentModel.CancelEventArgs e = new CancelEventArgs();
                this.BeforeDeleteComponent(this, e);
                if (e.Cancel)
                    return;
            }
            // The actual removal is performed by the designer's Delete command on whatever is
            // currently selected.
            this._menuService.GlobalInvoke(StandardCommands.Delete);
        }
        /// <summary>
        /// Opens a property editor for the primary selection and raises AfterSetItemProperty once
        /// the edit is accepted.
        /// </summary>
        public void SetItemProperty()
        {
            // The primary selection is treated as a Control; with nothing selected the method
            // returns without raising any event.
            ISelectionService s = (ISelectionService)this._serviceContainer.GetService(typeof(ISelectionService));
            Control ctl = (Control)s.PrimarySelection;

            if (ctl == null)
                return;

            // A subscriber fully takes over: no built-in dialog is shown, and AfterSetItemProperty
            // follows only if the handler leaves Cancel false.
            if (CustomerSetItemProperty != null)
            {
                System.ComponentModel.CancelEventArgs e = new CancelEventArgs();
                this.CustomerSetItemProperty(ctl, e);
                if (!e.Cancel)
                {
                    if (AfterSetItemProperty != null)
                    {
                        this.AfterSetItemProperty(ctl, new EventArgs());
                    }
                }
                return;
            }

            // Each branch picks a dialog by control type: menu buttons, then arrows and lines,
            // then simple labels and picture boxes, then a general dialog for anything else.
            if (ctl is CLMenuButton)
            {
                frmDesignerMenuButtonProperty frmMenuButtonProperty = new frmDesignerMenuButtonProperty(ctl as CLMenuButton);
                // The dialog may already be disposed after construction; in that case nothing is
                // shown and no event is raised.
                if (frmMenuButtonProperty.IsDisposed)
                    return;
                if (frmMenuButtonProperty.ShowDialog() == DialogResult.OK)
                {
                    // Reapplies the current selection to the selection service after the edit was
                    // accepted, before listeners are told.
                    s.SetSelectedComponents(s.GetSelectedComponents());
                    if (AfterSetItemProperty != null)
                    {
                        this.AfterSetItemProperty(ctl, new EventArgs());
                    }
                }
            }
            else if (ctl is CLArrow || ctl is TALVITOR.Win.Forms.CLLine)
            {
                frmDesignerLineProperty frmLineProperty = new frmDesignerLineProperty(ctl);
                if (frmLineProperty.IsDisposed)
                    return;
                if (frmLineProperty.ShowDialog() == DialogResult.OK)
                {
                    s.SetSelectedComponents(s.GetSelectedComponents());
                    if (AfterSetItemProperty != null)
                    {
                        this.AfterSetItemProperty(ctl, new EventArgs());
                    }
                }
            }
            else if (ctl is TALVITOR.Win.Forms.CLLabelSimple || ctl is CLPictureBox)
            {
                frmDesignerOtherItemProperty frmOtherItemProperty = new frmDesignerOtherItemProperty(ctl);
                if (frmOtherItemProperty.IsDisposed)
                    return;
                if (frmOtherItemProperty.ShowDialog() == DialogResult.OK)
                {
                    s.SetSelectedComponents(s.GetSelectedComponents());
                    if (AfterSetItemProperty != null)
                    {
                        this.AfterSetItemProperty(ctl, new EventArgs());
                    }
                }
            }
            else
            {
                frmDesignerItemProperty frmItemProperty = new frmDesignerItemProperty(ctl);
                if (frmItemProperty.ShowDialog() == DialogResult.OK)
                {
                    s.SetSelectedComponents(s.GetSelectedComponents());
                    if (AfterSetItemProperty != null)
                    {
                        this.AfterSetItemProperty(ctl,new EventArgs());
                    }
                }
            }
        }
        void OnSelectionChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Copies the current selection into a new array; returns null, not an empty array, when
        /// nothing is selected.
        /// </summary>
        public object[] Selection()
        {
            ISelectionService s = (ISelectionService)_serviceContainer.GetService(typeof(ISelectionService));
            if (s.SelectionCount > 0)
            {
                Object[] selComps = new Object[s.SelectionCount];
                s.GetSelectedComponents().CopyTo(selComps, 0);
                return selComps;
            }
            return null;
        }
        /// <summary>
        /// Selects every component on the surface through the designer's SelectAll command.
        /// </summary>
        public void SelectAll()
        {
            _menuService.GlobalInvoke(StandardCommands.SelectAll);
        }
        public void SelectNone()
        {
            ISelectionService s = (ISelectionService)_serviceContainer.GetService(typeof(ISelectionService));
            // Passes null as the selection collection.
            s.SetSelectedComponents(null);
        }
        /// <summary>
        /// Replaces the current selection with this one control.
        /// </summary>
        public void SelectControl(Control ctl)
        {
            ISelectionService s = (ISelectionService)_serviceContainer.GetService(typeof(ISelectionService));
            System.Collections.ArrayList selComps = new System.Collections.ArrayList();
            selComps.Add(ctl);
            s.SetSelectedComponents(selComps);
        }
        /// <summary>
        /// Selects all and then invokes Delete directly, so BeforeDeleteComponent is not raised and
        /// cannot cancel it.
        /// </summary>
        public void ClearControls()
        {
            this._menuService.GlobalInvoke(StandardCommands.SelectAll);
            this._menuService.GlobalInvoke(StandardCommands.Delete);
        }
        /// <summary>
        /// Returns the root form's live collection, so changes made through it affect the design
        /// surface itself.
        /// </summary>
        public Control.ControlCollection GetControls()
        {
            return _frmPanel.Controls;
        }
        /// <summary>
        /// The string indexer returns null when no child of the root form has that name.
        /// </summary>
        public Control GetControl(String controlName)
        {
            return _frmPanel.Controls[controlName];
        }

        /// <summary>
        /// Moves every selected control by scale pixels in direction 0 up, 1 down, 2 left or 3
        /// right. Nothing happens with an empty selection or when the root form is the primary
        /// selection. For example, direct 2 and scale 10 take Left from 50 to 40.
        /// </summary>
        private void MoveControls(int direct, int scale)
        {
            ISelectionService s = (ISelectionService)_serviceContainer.GetService(typeof(ISelectionService));
            if (s.SelectionCount == 0)
                return;
            if (s.PrimarySelection is Form)//没有选中表单
                return;
            System.Collections.ICollection comps = s.GetSelectedComponents();
            Control ctl;
            foreach (Object obComp in comps)
            {
                ctl = (Control)obComp;
                switch (direct)
                {
                    case 0://up
                        ctl.Top = ctl.Top - scale;
                        break;
                    case 1://down
                        ctl.Top = ctl.Top + scale;
                        break;
                    case 2://left
                        ctl.Left = ctl.Left - scale;
                        break;
                    case 3://right
                        ctl.Left = ctl.Left + scale;
                        break;
                }
                // Calls UpdateChangedItem directly, because these property sets do not go through
                // the host's change notification, so the location event is raised once per moved
                // control.
                this.UpdateChangedItem(ctl, "location", ctl.Location);
            }
            // Reapplies the same selection after all controls have moved.
            s.SetSelectedComponents(comps);
        }
        /// <summary>
        /// Resizes every selected control by scale pixels, using the same direction codes as
        /// MoveControls: left and up shrink width and height, right and down grow them.
        /// </summary>
        private void SizeControls(int direct, int scale)
        {
            ISelectionService s = (ISelectionService)_serviceContainer.GetService(typeof(ISelectionService));
            if (s.SelectionCount == 0)
                return;
            if (s.PrimarySelection is Form)//没有选中表单
                return;
            System.Collections.ICollection comps = s.GetSelectedComponents();
            Control ctl;
            foreach (Object obComp in comps)
            {
                ctl = (Control)obComp;
                switch (direct)
                {
                    case 2://left
                        // Shrinks only while the width is greater than scale, so it never reaches
                        // zero here; width 1 with scale 1 stays 1, but the width event is still
                        // raised.
                        if (ctl.Width > scale)
                        {
                            ctl.Width = ctl.Width - scale;
                        }
                        break;
                    case 3://right
                        ctl.Width = ctl.Width + scale;
                        break;
                    case 0://up
                        if (ctl.Height > scale)
                        {
                            ctl.Height = ctl.Height - scale;
                        }
                        break;
                    case 1://down
                        ctl.Height = ctl.Height + scale;
                        break;
                }
                // Codes 0 and 1 change height and codes 2 and 3 change width, so one event of the
                // matching kind is raised per control.
                if (direct <= 1)//UpDown
                {
                    this.UpdateChangedItem(ctl, "height", ctl.Height);
                }
                else//left or right
                {
                    this.UpdateChangedItem(ctl, "width", ctl.Width);
                }
            }
            s.SetSelectedComponents(comps);
        }
        /// <summary>
        /// Call BeginInit before bulk-creating controls and EndInit afterwards to keep component
        /// change events from being relayed in between; creation itself does not check the flag.
        /// </summary>
        public void BeginInit()
        {
            this._IsLoading = true;
        }
        public void EndInit()
        {
            this._IsLoading = false;
        }
        /// <summary>
        /// Creates, updates or removes a CLButtonEdit by name. Without checkExist, a hidden field
        /// returns null and a visible one is always created new. With checkExist and an existing
        /// name, a hidden field is destroyed and returned, and a visible one is reused and updated
        /// in place. With checkExist and no such name, a hidden field returns null.
        /// </summary>
        public CLButtonEdit CreateEditText(string name, bool visible, bool allowEmpty, string caption, System.Drawing.Point location, System.Drawing.Size size, int tabIndex, bool multiText, bool isPicture, bool checkExist)
        {
            if (visible == false && checkExist == false)
                return null;
            CLButtonEdit edit = null;
            bool newCreate = true;
            if (checkExist)
            {
                if (this._host.ContainsName(name))
                {
                    // Assumes the registered name belongs to a CLButtonEdit that is a direct child
                    // of the root form.
                    edit = (CLButtonEdit)_frmPanel.Controls[name];
                    if (visible == false)
                    {
                        this._host.DestroyComponent(edit);
                        return edit;
                    }
                    // A reused control is not added again and keeps its current Visible value.
                    newCreate = false;
                }
                else
                {
                    if (visible == false)
                        return null;
                }
            }
            if(edit == null)
                edit = new CLButtonEdit();
            // Redraw is turned off while properties are set and restored in finally, so it comes
            // back on even when a setter throws.
            edit.Redraw = false;
            try
            {
                // Picture mode takes precedence when both isPicture and multiText are true.
                if (isPicture)
                {
                    edit.AsTextEditType = TextEditTypeEnum.PictureEdit;
                    ((TALVITOR.Win.Forms.CLButtonEdit)(edit)).TextEditControl.Properties.NullText = edit.Caption;
                }
                else if (multiText)
                {
                    edit.AsTextEditType = TextEditTypeEnum.MemoEdit;
                }
                edit.Caption = caption;
                edit.Location = location;
                edit.Name = name;
                //设置为不可编辑
                edit.Enabled = false;
                // Fields are created disabled with a white text background and this panel's font.
                edit.AllowEmpty = allowEmpty;
                //设置为白色
                edit.TextBackColor = Color.White;
                edit.Size = size;
                edit.TabIndex = tabIndex;
                edit.TextFont = this.Font;
            }
            catch
            {
                throw;
            }
            finally
            {
                edit.Redraw = true;
            }
            // Only newly created controls get Visible set and are added to the root form and
            // registered with the host, in that order.
            if (newCreate)
            {
                edit.Visible = visible;
                _frmPanel.Controls.Add(edit);
                this._host.Add(edit, name);
            }
            return edit;
        }
        /// <summary>
        /// 创建自定义标签
        /// </summary>
        /// <param name="name">标签名字</param>
        /// <param name="text">文本</param>
        /// <param name="location">定位位置</param>
        /// <param name="size">大小</param>
        /// <param name="fontfamily">字体风格</param>
        /// <param name="textalign">文本对齐方式</param>
        /// <returns></returns>
        public CLLabelSimple CreateLabel(String name, String text, Point location, Size size, String fontfamily, int textalign, Color foreColor)
        {
            // Creates a simple label, adds it to the root form and registers it with the host
            // under name.
            CLLabelSimple aLabel = new CLLabelSimple();

            aLabel.Name = name;
            aLabel.Text = text;
            aLabel.Location = location;
            aLabel.Size = size;
            aLabel.ForeColor = foreColor;
            aLabel.AutoSize = false;

            // A positive value is cast straight to ContentAlignment, so it must be one of its
            // defined values; zero or less keeps the label's default alignment.
            if (textalign > 0)
            {
                aLabel.TextAlign = (ContentAlignment)textalign;
            }
            // An empty family keeps the default font; fontfamily must not be null, since Length is
            // read.
            if (fontfamily.Length > 0)
            {
                aLabel.Font = FontHelper.BuildFontbyFamily(fontfamily);
            }
            _frmPanel.Controls.Add(aLabel);
            this._host.Add(aLabel, name);
            return aLabel;
        }

        /// <summary>
        /// Shows the express item dialog with no existing label and returns its result as a
        /// CLPrintLabel, or null if the dialog is disposed, cancelled or produces another control
        /// type. The result is not added to the surface here.
        /// </summary>
        public CLPrintLabel CreateExpressPrintLabel(System.Data.DataTable tblSourceVoucherItem)
        {
            frmDesignerExpressItemProperty f = new frmDesignerExpressItemProperty(null, tblSourceVoucherItem);
            if (f.IsDisposed)
                return null;
            if (f.ShowDialog() == DialogResult.OK)
            {
                return f.PrintItemControl as CLPrintLabel;
            }
            return null;
        }
        /// <summary>
        /// Edits an existing print label through the same dialog and returns true only when it
        /// closes with OK.
        /// </summary>
        public bool SetExpressPrintLabelProperty(CLPrintLabel printLabel, System.Data.DataTable tblSourceVoucherItem)
        {
            frmDesignerExpressItemProperty f = new frmDesignerExpressItemProperty(printLabel, tblSourceVoucherItem);
            if (f.IsDisposed)
                return false;
            if (f.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Creates a print label with defaults where the caller passes none: top-left alignment
        /// when textalign is 0 or less, and a bold 11-point font when fontfamily is empty.
        /// </summary>
        public CLPrintLabel CreateExpressPrintLabel(String name, String text, Point location, Size size, String fontfamily, int textalign)
        {
            CLPrintLabel aLabel = new CLPrintLabel();

            aLabel.Location = location;
            aLabel.Name = name;
            aLabel.Size = size;
            aLabel.Text = text;

            if (textalign > 0)
            {
                aLabel.TextAlign = (ContentAlignment)textalign;
            }
            else
            {
                aLabel.TextAlign = ContentAlignment.TopLeft;
            }
            if (fontfamily.Length > 0)
            {
                aLabel.Font = FontHelper.BuildFontbyFamily(fontfamily);
            }
            else
            {
                aLabel.Font = new Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            }
            _frmPanel.Controls.Add(aLabel);
            this._host.Add(aLabel, name);
            return aLabel;
        }
        /// <summary>
        /// Creates a picture box from image bytes, choosing Stretch or Clip sizing from strech,
        /// then adds and registers it like the other Create* methods.
        /// </summary>
        public CLPictureBox CreateImage(String name, byte[] bytesofimg, int imgIndex, Point location, Size size, bool strech)
        {
            CLPictureBox aPictureBox = new CLPictureBox();
            aPictureBox.Image = TALVITOR.Utility.TypeConvert.BytetoImage(bytesofimg);
            aPictureBox.ImageIndex = imgIndex;
            aPictureBox.Location = location;
            aPictureBox.Name = name;
            aPictureBox.Size = size;
            if (strech)
                aPictureBox.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            else
                aPictureBox.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            _frmPanel.Controls.Add(aPictureBox);
            this._host.Add(aPictureBox, name);
            return aPictureBox;
        }
        /// <summary>
        /// Same as CreateImage but takes a ready Image and marks the picture box with
        /// ImgResourceFromFTP.
        /// </summary>
        public CLPictureBox CreateFTPImage(String name, Image img, int imgIndex, Point location, Size size, bool strech)
        {
            CLPictureBox aPictureBox = new CLPictureBox();
            aPictureBox.Image = img;
            aPictureBox.ImageIndex = imgIndex;
            aPictureBox.ImgResourceFromFTP = true;
            aPictureBox.Location = location;
            aPictureBox.Name = name;
            aPictureBox.Size = size;
            if (strech)
                aPictureBox.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            else
                aPictureBox.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            _frmPanel.Controls.Add(aPictureBox);
            this._host.Add(aPictureBox, name);
            return aPictureBox;
        }

        /// <summary>
        /// Creates a menu button; a null img leaves the button's image unset, while both image
        /// resource references are always stored.
        /// </summary>
        public CLMenuButton CreateMenuButton(String name, Point location, Size size, String menuId, String menuName, String caption, Image img, String imgNameFromFileResource, int imgIndexFromDBResource)
        {
            CLMenuButton aButton = new CLMenuButton();
            aButton.Name = name;
            aButton.Text = caption;
            aButton.MenuId = menuId;
            aButton.MenuName = menuName;
            if (img != null)
            {
                aButton.Image = img;
            }
            aButton.Location = location;
            aButton.Size = size;
            aButton.ImageIndexInDBResource = imgIndexFromDBResource;
            aButton.ImageNameInFileResource = imgNameFromFileResource;
            _frmPanel.Controls.Add(aButton);
            this._host.Add(aButton, name);
            return aButton;
        }

        public TALVITOR.Win.Forms.CLLine CreateLine(String name, Point location, Size size, Color lineColor)
        {
            TALVITOR.Win.Forms.CLLine aLine = new TALVITOR.Win.Forms.CLLine();
            aLine.Name = name;
            aLine.Text = string.Empty;
            aLine.Location = location;
            aLine.Size = size;
            aLine.LineColor = lineColor;
            this._frmPanel.Controls.Add(aLine);
            this._host.Add(aLine, name);
            return aLine;
        }

        /// <summary>
        /// Creates an arrow control with its colour, line width and direction, then adds it to the
        /// root form and registers it by name.
        /// </summary>
        public TALVITOR.Win.Forms.CLArrow CreateArrow(String name, Point location, Size size, ArrowDirectEnum arrowDirect, int lineWidth, Color arrowColor)
        {
            TALVITOR.Win.Forms.CLArrow anArrow = new TALVITOR.Win.Forms.CLArrow();
            anArrow.Name = name;
            anArrow.Location = location;
            anArrow.Size = size;
            // Both colours are set to arrowColor.
            anArrow.BackColor = arrowColor;
            anArrow.ForeColor = arrowColor;
            anArrow.LineWidth = lineWidth;
            anArrow.ArrowDirect = arrowDirect;
            _frmPanel.Controls.Add(anArrow);
            this._host.Add(anArrow, name);
            return anArrow;
        }

        /// <summary>
        /// 创建新的MenuButton
        /// </summary>
        /// <param name="menuId">菜单序号</param>
        /// <param name="menuName">菜单结构名</param>
        /// <returns></returns>
        public CLMenuButton CreateNewMenuButtonItem(String menuId, String menuName)
        {
            // Returns the button built by the dialog, or null if the dialog is disposed or not
            // confirmed; the caller places it.
            frmDesignerMenuButtonProperty frmMenuButtonProperty = new frmDesignerMenuButtonProperty(menuId, menuName);
            if (frmMenuButtonProperty.IsDisposed)
                return null;
            if (frmMenuButtonProperty.ShowDialog() == DialogResult.OK)
            {
                return frmMenuButtonProperty.Button;
            }
            return null;
        }
        public CLArrow CreateNewArrowItem()
        {
            // Passing the control type makes the shared line dialog build a new arrow; a null
            // result means the dialog was not confirmed or produced no CLArrow.
            frmDesignerLineProperty f = new frmDesignerLineProperty(typeof(TALVITOR.Win.Forms.CLArrow));
            if (f.IsDisposed)
                return null;
            if (f.ShowDialog() == DialogResult.OK)
            {
                return f.CurrentControl as CLArrow;
            }
            return null;
        }

        public CLLine CreateNewLineItem()
        {
            frmDesignerLineProperty f = new frmDesignerLineProperty(typeof(TALVITOR.Win.Forms.CLLine));
            if (f.IsDisposed)
                return null;
            if (f.ShowDialog() == DialogResult.OK)
            {
                return f.CurrentControl as CLLine;
            }
            return null;
        }

        /// <summary>
        /// Shorthand for CreateNewOtherItem with imageFromFTPResource false.
        /// </summary>
        public Control CreateNewOtherItem()
        {
            return CreateNewOtherItem(false);
        }
        public Control CreateNewOtherItem(bool imageFromFTPResource)
        {
            frmDesignerOtherItemProperty f = new frmDesignerOtherItemProperty(imageFromFTPResource);
            if (f.IsDisposed)
                return null;
            if (f.ShowDialog() == DialogResult.OK)
            {
                return f.OtherItemControl;
            }
            return null;
        }
        /// <summary>
        /// Creates a read-only CLGrid with one GridView as its main view: no row adding or
        /// deleting, no editing, no column moving, no column menus or group panel.
        /// </summary>
        public CLGrid CreateGrid(String name, Point location, Size size, int tabIndex, int rowHeight)
        {
            CLGrid aGrid = new CLGrid();
            DevExpress.XtraGrid.Views.Grid.GridView aview = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(aGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(aview)).BeginInit();
            aGrid.Location = location;
            aGrid.MainView = aview;
            aGrid.Name = name;
            aGrid.Size = size;
            aGrid.TabIndex = tabIndex;
            // The view is added to the grid's view collection and linked back to the grid inside
            // the BeginInit/EndInit bracket, which is closed in reverse order, view first.
            aGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            aview});
            aview.GridControl = aGrid;
            aview.IndicatorWidth = 30;
            // The view's name is derived from the grid's, so "grid1" gives "grid1View".
            aview.Name = name + "View";
            aview.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            aview.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            aview.OptionsBehavior.Editable = false;
            aview.OptionsCustomization.AllowColumnMoving = false;
            aview.OptionsMenu.EnableColumnMenu = false;
            aview.OptionsMenu.EnableFooterMenu = false;
            aview.OptionsMenu.EnableGroupPanelMenu = false;
            aview.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            aview.OptionsMenu.ShowGroupSortSummaryItems = false;
            aview.OptionsView.ColumnAutoWidth = false;
            aview.OptionsView.ShowGroupPanel = false;
            aview.RowHeight = rowHeight;
            ((System.ComponentModel.ISupportInitialize)(aview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(aGrid)).EndInit();
            _frmPanel.Controls.Add(aGrid);
            this._host.Add(aGrid, name);
            return aGrid;
        }
        /// <summary>
        /// Sets the root form's background without changing its docking or size.
        /// </summary>
        public void SetBackgroundImage(Image img, ImageLayout backgroundImageLayout)
        {
            this._frmPanel.BackgroundImage = img;
            this._frmPanel.BackgroundImageLayout = backgroundImageLayout;
        }
        /// <summary>
        /// Undocks the root form and fixes it at formSize by making the minimum and maximum sizes
        /// equal, so it cannot be resized on the surface, then selects it.
        /// </summary>
        public void SetBackgroundImage(Image img, Size formSize)
        {
            this._frmPanel.BackgroundImage = img;
            this._frmPanel.BackgroundImageLayout = ImageLayout.Stretch;
            this._frmPanel.Dock = DockStyle.None;
            this._frmPanel.Location = new Point(0, 0);
            this._frmPanel.Size = formSize;
            this._frmPanel.MinimumSize = formSize;
            this._frmPanel.MaximumSize = formSize;
            this.SelectControl(this._frmPanel);
        }
        /// <summary>
        /// 获取相对于Form的位置
        /// </summary>
        /// <param name="ctl"></param>
        /// <returns></returns>
        public Point GetControlLocation(Control ctl)
        {
            return new Point(ctl.Left+this._frmPanel.HorizontalScroll.Value,ctl.Top+this._frmPanel.VerticalScroll.Value);
        }
        /// <summary>
        /// This allows the setting panel to perform actions using the
        /// keyboard.
        /// </summary>
        /// <param name="e"></param>
        public void DoKeyUp(KeyEventArgs e)
        {
            if (e.Shift)//shift为放大缩小
            {
                if (e.KeyCode == Keys.Left)
                {
                    this.SizeControls(2, 1);
                }
                else if (e.KeyCode == Keys.Right)
                {
                    this.SizeControls(3, 1);
                }
                else if (e.KeyCode == Keys.Up)
                {
                    this.SizeControls(0, 1);
                }
                else if (e.KeyCode == Keys.Down)
                {
                    this.SizeControls(1, 1);
                }
                // Any Shift combination ends here, so Shift+Ctrl+arrow resizes instead of moving
                // and Shift+Delete does nothing.
                return;
            }
            if (e.Control)//ctrl+a全选
            {
                if (e.KeyCode == Keys.A)
                {
                    this.SelectAll();
                    return;
                }
            }
            if (e.KeyCode == Keys.Left)
            {
                // Ctrl is still checked here because Ctrl with an arrow did not return above, so
                // it selects the 10-pixel step.
                this.MoveControls(2, (e.Control ? 10 : 1));
            }
            else if (e.KeyCode == Keys.Right)
            {
                this.MoveControls(3, (e.Control ? 10 : 1));
            }
            else if (e.KeyCode == Keys.Up)
            {
                this.MoveControls(0, (e.Control ? 10 : 1));
            }
            else if (e.KeyCode == Keys.Down)
            {
                this.MoveControls(1, (e.Control ? 10 : 1));
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Goes through RemoveSelectedItem, so BeforeDeleteComponent can cancel a keyboard
                // delete.
                this.RemoveSelectedItem();
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DesignPanel
            // 
            this.Name = "DesignerPanel";
            this.Size = new System.Drawing.Size(646, 381);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
