using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TALVITOR.Win.DesignerHost
{
    /// <summary>
    /// 设计面板根组件（Form）的设计器：给出显示根窗体的视图，用鼠标选择、移动、改变大小，
    /// 右键显示设计器命令菜单，并在 IMenuCommandService 中提供删除、全选、对齐、同大小、间距、层次和 Tab 顺序命令
    /// </summary>
    internal class RootDesigner : IRootDesigner, IMessageFilter
    {
        private const int HandleSize = 6;
        private const int MinSize = 4;
        private const int EdgeLeft = 1, EdgeTop = 2, EdgeRight = 4, EdgeBottom = 8;

        private enum DragMode { None, Move, Resize, Band }

        private IComponent _component;
        private Control _root;
        private IDesignerHost _host;
        private ISelectionService _selection;
        private IComponentChangeService _changes;
        private IMenuCommandService _menu;
        private DesignerView _view;
        private ContextMenuStrip _contextMenu;
        private MenuCommand _tabOrderCommand;
        private bool _tabOrder;
        private int _nextTabIndex;

        private DragMode _mode = DragMode.None;
        private bool _moved;
        private Point _start;
        private Rectangle _band;
        private Point _bandStart;
        private Control _resizeControl;
        private int _resizeEdges;
        private Dictionary<Control, Rectangle> _origBounds = new Dictionary<Control, Rectangle>();

        /// <summary>
        /// 可获得焦点的视图，键盘操作由所在窗体的 KeyPreview 交给 DesignerPanel
        /// </summary>
        private class DesignerView : Panel
        {
            public DesignerView()
            {
                this.SetStyle(ControlStyles.Selectable, true);
                this.TabStop = true;
            }
        }

        public IComponent Component
        {
            get { return _component; }
        }

        public DesignerVerbCollection Verbs
        {
            get { return new DesignerVerbCollection(); }
        }

        public ViewTechnology[] SupportedTechnologies
        {
            get { return new ViewTechnology[] { ViewTechnology.Default }; }
        }

        public void Initialize(IComponent component)
        {
            _component = component;
            _root = (Control)component;
            _host = (IDesignerHost)component.Site.GetService(typeof(IDesignerHost));
            _selection = (ISelectionService)component.Site.GetService(typeof(ISelectionService));
            _changes = (IComponentChangeService)component.Site.GetService(typeof(IComponentChangeService));
            _selection.SelectionChanged += new EventHandler(OnSelectionChanged);
            _root.Paint += new PaintEventHandler(OnRootPaint);
            _menu = (IMenuCommandService)component.Site.GetService(typeof(IMenuCommandService));
            if (_menu != null)
            {
                AddCommand(StandardCommands.Delete, delegate { DeleteSelection(); });
                AddCommand(StandardCommands.SelectAll, delegate { SelectAll(); });
                AddCommand(StandardCommands.BringToFront, delegate { foreach (Control c in SelectedControls()) c.BringToFront(); _root.Invalidate(); });
                AddCommand(StandardCommands.SendToBack, delegate { foreach (Control c in SelectedControls()) c.SendToBack(); _root.Invalidate(); });
                foreach (CommandID id in new CommandID[] { StandardCommands.AlignLeft, StandardCommands.AlignRight, StandardCommands.AlignTop,
                    StandardCommands.AlignBottom, StandardCommands.AlignVerticalCenters, StandardCommands.AlignHorizontalCenters })
                {
                    CommandID command = id;
                    AddCommand(command, delegate { Align(command); });
                }
                AddCommand(StandardCommands.SizeToControl, delegate { SizeToPrimary(true, true); });
                AddCommand(StandardCommands.SizeToControlWidth, delegate { SizeToPrimary(true, false); });
                AddCommand(StandardCommands.SizeToControlHeight, delegate { SizeToPrimary(false, true); });
                AddCommand(StandardCommands.HorizSpaceMakeEqual, delegate { MakeSpaceEqual(true); });
                AddCommand(StandardCommands.VertSpaceMakeEqual, delegate { MakeSpaceEqual(false); });
                _tabOrderCommand = AddCommand(StandardCommands.TabOrder, delegate
                {
                    _tabOrder = !_tabOrder;
                    _nextTabIndex = 0;
                    _tabOrderCommand.Checked = _tabOrder;
                    _root.Invalidate();
                });
            }
        }

        private MenuCommand AddCommand(CommandID id, EventHandler handler)
        {
            MenuCommand command = new MenuCommand(handler, id);
            _menu.AddCommand(command);
            return command;
        }

        public object GetView(ViewTechnology technology)
        {
            if (_view == null)
            {
                _view = new DesignerView();
                _view.Dock = DockStyle.Fill;
                _view.Controls.Add(_root);
                _root.Visible = true;
                // Mono's ShowDialog disables every other open form, the root too: it stays enabled while its view is.
                _root.EnabledChanged += delegate { if (!_root.Enabled && _view.Enabled) _root.Enabled = true; };
                Application.AddMessageFilter(this);
                _view.Disposed += delegate { Application.RemoveMessageFilter(this); };
            }
            return _view;
        }

        public void DoDefaultAction()
        {
        }

        public void Dispose()
        {
            Application.RemoveMessageFilter(this);
            _selection.SelectionChanged -= new EventHandler(OnSelectionChanged);
            _root.Paint -= new PaintEventHandler(OnRootPaint);
            if (_contextMenu != null)
                _contextMenu.Dispose();
        }

        #region 鼠标

        /// <summary>
        /// 根窗体及其中控件的鼠标消息都由设计器处理，控件本身收不到
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // A view under a modal dialog is disabled and gets no mouse input.
            if (m.Msg < 0x200 || m.Msg > 0x206 || _view == null || _view.IsDisposed || !_root.Visible || !_view.Enabled)
                return false;
            Control target = Control.FromChildHandle(m.HWnd);
            if (target == null || target is ScrollBar)
                return false;
            if (_mode == DragMode.None && !IsInRoot(target))
                return false;
            Point screen = Control.MousePosition;
            Point p = _root.PointToClient(screen);
            switch (m.Msg)
            {
                case 0x201: // WM_LBUTTONDOWN
                case 0x203: // WM_LBUTTONDBLCLK
                    OnMouseDown(p, screen);
                    break;
                case 0x200: // WM_MOUSEMOVE
                    OnMouseMove(p, screen);
                    break;
                case 0x202: // WM_LBUTTONUP
                    OnMouseUp();
                    break;
                case 0x204: // WM_RBUTTONDOWN
                case 0x206: // WM_RBUTTONDBLCLK
                    Control comp = ComponentAt(p);
                    if (comp == null)
                        _selection.SetSelectedComponents(new object[] { _root });
                    else if (!_selection.GetComponentSelected(comp))
                        _selection.SetSelectedComponents(new object[] { comp });
                    break;
                case 0x205: // WM_RBUTTONUP
                    ShowContextMenu(screen);
                    break;
            }
            return true;
        }

        private bool IsInRoot(Control target)
        {
            for (Control c = target; c != null; c = c.Parent)
            {
                if (c == _root)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 鼠标处最上层的组件
        /// </summary>
        private Control ComponentAt(Point p)
        {
            foreach (Control c in _root.Controls)
            {
                if (c.Visible && c.Bounds.Contains(p) && c.Site != null && c.Site.Container == _host.Container)
                    return c;
            }
            return null;
        }

        private void OnMouseDown(Point p, Point screen)
        {
            _view.Focus();
            _start = screen;
            _moved = false;
            Control comp = ComponentAt(p);
            if (_tabOrder)
            {
                if (comp != null)
                {
                    int old = comp.TabIndex;
                    comp.TabIndex = _nextTabIndex++;
                    NotifyChanged(comp, "TabIndex", old, comp.TabIndex);
                    _root.Invalidate();
                }
                return;
            }
            _origBounds.Clear();
            int edges;
            Control sizing = HandleAt(p, out edges);
            if (sizing != null)
            {
                _mode = DragMode.Resize;
                _resizeControl = sizing;
                _resizeEdges = edges;
                _origBounds[sizing] = sizing.Bounds;
            }
            else if (comp != null)
            {
                if ((Control.ModifierKeys & (Keys.Control | Keys.Shift)) != 0)
                {
                    _selection.SetSelectedComponents(new object[] { comp }, SelectionTypes.Toggle);
                    return;
                }
                _selection.SetSelectedComponents(new object[] { comp }, _selection.GetComponentSelected(comp) ? SelectionTypes.Primary : SelectionTypes.Replace);
                _mode = DragMode.Move;
                foreach (Control c in SelectedControls())
                {
                    _origBounds[c] = c.Bounds;
                }
            }
            else
            {
                _selection.SetSelectedComponents(new object[] { _root });
                _mode = DragMode.Band;
                _bandStart = p;
                _band = new Rectangle(p, Size.Empty);
            }
            _root.Capture = true;
        }

        private void OnMouseMove(Point p, Point screen)
        {
            int dx = screen.X - _start.X, dy = screen.Y - _start.Y;
            switch (_mode)
            {
                case DragMode.None:
                    int edges;
                    _root.Cursor = HandleAt(p, out edges) == null ? Cursors.Default
                        : edges == (EdgeLeft | EdgeTop) || edges == (EdgeRight | EdgeBottom) ? Cursors.SizeNWSE
                        : edges == (EdgeRight | EdgeTop) || edges == (EdgeLeft | EdgeBottom) ? Cursors.SizeNESW
                        : (edges & (EdgeLeft | EdgeRight)) != 0 ? Cursors.SizeWE : Cursors.SizeNS;
                    break;
                case DragMode.Move:
                    if (!_moved && Math.Abs(dx) < 3 && Math.Abs(dy) < 3)
                        return;
                    BeginChange("Location");
                    foreach (KeyValuePair<Control, Rectangle> pair in _origBounds)
                    {
                        pair.Key.Location = new Point(pair.Value.X + dx, pair.Value.Y + dy);
                    }
                    _root.Invalidate();
                    break;
                case DragMode.Resize:
                    BeginChange("Size");
                    Rectangle b = _origBounds[_resizeControl];
                    int left = b.Left, top = b.Top, right = b.Right, bottom = b.Bottom;
                    if ((_resizeEdges & EdgeLeft) != 0) left = Math.Min(left + dx, right - MinSize);
                    if ((_resizeEdges & EdgeRight) != 0) right = Math.Max(right + dx, left + MinSize);
                    if ((_resizeEdges & EdgeTop) != 0) top = Math.Min(top + dy, bottom - MinSize);
                    if ((_resizeEdges & EdgeBottom) != 0) bottom = Math.Max(bottom + dy, top + MinSize);
                    _resizeControl.Bounds = Rectangle.FromLTRB(left, top, right, bottom);
                    _root.Invalidate();
                    break;
                case DragMode.Band:
                    _band = Rectangle.FromLTRB(Math.Min(p.X, _bandStart.X), Math.Min(p.Y, _bandStart.Y), Math.Max(p.X, _bandStart.X), Math.Max(p.Y, _bandStart.Y));
                    _root.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// 第一次真正移动时通知各组件将要改变
        /// </summary>
        private void BeginChange(string member)
        {
            if (_moved)
                return;
            _moved = true;
            foreach (Control c in _origBounds.Keys)
            {
                _changes.OnComponentChanging(c, TypeDescriptor.GetProperties(c)[member]);
            }
        }

        private void OnMouseUp()
        {
            _root.Capture = false;
            DragMode mode = _mode;
            _mode = DragMode.None;
            if (mode == DragMode.Band)
            {
                List<object> comps = new List<object>();
                foreach (Control c in _root.Controls)
                {
                    if (c.Visible && c.Bounds.IntersectsWith(_band) && c.Site != null && c.Site.Container == _host.Container)
                        comps.Add(c);
                }
                if (comps.Count > 0)
                    _selection.SetSelectedComponents(comps);
            }
            else if (_moved)
            {
                foreach (KeyValuePair<Control, Rectangle> pair in _origBounds)
                {
                    Control c = pair.Key;
                    Rectangle old = pair.Value;
                    if (c.Location != old.Location)
                        NotifyChanged(c, "Location", old.Location, c.Location);
                    if (c.Width != old.Width)
                        NotifyChanged(c, "Width", old.Width, c.Width);
                    if (c.Height != old.Height)
                        NotifyChanged(c, "Height", old.Height, c.Height);
                }
            }
            _root.Invalidate();
        }

        private void ShowContextMenu(Point screen)
        {
            if (_menu == null)
                return;
            if (_contextMenu == null)
                _contextMenu = new ContextMenuStrip();
            _contextMenu.Items.Clear();
            foreach (DesignerVerb verb in _menu.Verbs)
            {
                if (verb.Text == "-")
                {
                    _contextMenu.Items.Add(new ToolStripSeparator());
                    continue;
                }
                DesignerVerb v = verb;
                ToolStripItem item = _contextMenu.Items.Add(v.Text);
                item.Enabled = v.Enabled;
                item.Click += delegate { v.Invoke(); };
            }
            if (_contextMenu.Items.Count > 0)
                _contextMenu.Show(screen);
        }

        #endregion

        #region 选中与绘制

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            _root.Invalidate();
        }

        /// <summary>
        /// 选中的根窗体子控件，主选中在前
        /// </summary>
        private List<Control> SelectedControls()
        {
            List<Control> list = new List<Control>();
            foreach (object obj in _selection.GetSelectedComponents())
            {
                Control c = obj as Control;
                if (c != null && c != _root && c.Parent == _root)
                    list.Add(c);
            }
            return list;
        }

        private static Rectangle[] GetHandles(Rectangle b, out int[] edges)
        {
            int s = HandleSize;
            int left = b.Left - s, top = b.Top - s, midX = b.Left + (b.Width - s) / 2, midY = b.Top + (b.Height - s) / 2;
            edges = new int[] { EdgeLeft | EdgeTop, EdgeTop, EdgeRight | EdgeTop, EdgeLeft, EdgeRight, EdgeLeft | EdgeBottom, EdgeBottom, EdgeRight | EdgeBottom };
            return new Rectangle[] {
                new Rectangle(left, top, s, s), new Rectangle(midX, top, s, s), new Rectangle(b.Right, top, s, s),
                new Rectangle(left, midY, s, s), new Rectangle(b.Right, midY, s, s),
                new Rectangle(left, b.Bottom, s, s), new Rectangle(midX, b.Bottom, s, s), new Rectangle(b.Right, b.Bottom, s, s) };
        }

        private Control HandleAt(Point p, out int edges)
        {
            edges = 0;
            foreach (Control c in SelectedControls())
            {
                int[] handleEdges;
                Rectangle[] handles = GetHandles(c.Bounds, out handleEdges);
                for (int i = 0; i < handles.Length; i++)
                {
                    if (Rectangle.Inflate(handles[i], 1, 1).Contains(p))
                    {
                        edges = handleEdges[i];
                        return c;
                    }
                }
            }
            return null;
        }

        private void OnRootPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            object primary = _selection.PrimarySelection;
            using (Pen frame = new Pen(Color.DimGray))
            {
                frame.DashStyle = DashStyle.Dot;
                foreach (Control c in SelectedControls())
                {
                    g.DrawRectangle(frame, Rectangle.Inflate(c.Bounds, 1, 1));
                    int[] edges;
                    foreach (Rectangle r in GetHandles(c.Bounds, out edges))
                    {
                        g.FillRectangle(c == primary ? Brushes.White : Brushes.Black, r);
                        g.DrawRectangle(c == primary ? Pens.Black : Pens.White, r);
                    }
                }
                if (_mode == DragMode.Band)
                    g.DrawRectangle(frame, _band);
            }
            if (_tabOrder)
            {
                foreach (Control c in _root.Controls)
                {
                    if (c.Site == null)
                        continue;
                    Rectangle r = new Rectangle(c.Left, c.Top - 16, 24, 15);
                    g.FillRectangle(Brushes.RoyalBlue, r);
                    g.DrawString(c.TabIndex.ToString(), _root.Font, Brushes.White, r.X + 2, r.Y + 1);
                }
            }
        }

        #endregion

        #region 命令

        private void NotifyChanged(Control c, string member, object oldValue, object newValue)
        {
            PropertyDescriptor pd = TypeDescriptor.GetProperties(c)[member];
            _changes.OnComponentChanged(c, pd, oldValue, newValue);
        }

        private void SetBounds(Control c, Rectangle bounds)
        {
            Rectangle old = c.Bounds;
            if (old == bounds)
                return;
            string member = old.Location != bounds.Location ? "Location" : "Size";
            _changes.OnComponentChanging(c, TypeDescriptor.GetProperties(c)[member]);
            c.Bounds = bounds;
            if (old.Location != bounds.Location)
                NotifyChanged(c, "Location", old.Location, c.Location);
            if (old.Width != bounds.Width)
                NotifyChanged(c, "Width", old.Width, c.Width);
            if (old.Height != bounds.Height)
                NotifyChanged(c, "Height", old.Height, c.Height);
        }

        private void DeleteSelection()
        {
            List<Control> list = SelectedControls();
            if (list.Count == 0)
                return;
            using (DesignerTransaction trans = _host.CreateTransaction("删除"))
            {
                foreach (Control c in list)
                {
                    _host.DestroyComponent(c);
                }
                trans.Commit();
            }
            _root.Invalidate();
        }

        private void SelectAll()
        {
            List<object> comps = new List<object>();
            foreach (IComponent comp in _host.Container.Components)
            {
                if (comp != _root)
                    comps.Add(comp);
            }
            _selection.SetSelectedComponents(comps);
        }

        /// <summary>
        /// 以主选中控件为准对齐其他选中控件
        /// </summary>
        private void Align(CommandID command)
        {
            List<Control> list = SelectedControls();
            if (list.Count < 2)
                return;
            Rectangle p = list[0].Bounds;
            for (int i = 1; i < list.Count; i++)
            {
                Rectangle b = list[i].Bounds;
                if (command == StandardCommands.AlignLeft) b.X = p.Left;
                else if (command == StandardCommands.AlignRight) b.X = p.Right - b.Width;
                else if (command == StandardCommands.AlignVerticalCenters) b.X = p.Left + (p.Width - b.Width) / 2;
                else if (command == StandardCommands.AlignTop) b.Y = p.Top;
                else if (command == StandardCommands.AlignBottom) b.Y = p.Bottom - b.Height;
                else if (command == StandardCommands.AlignHorizontalCenters) b.Y = p.Top + (p.Height - b.Height) / 2;
                SetBounds(list[i], b);
            }
            _root.Invalidate();
        }

        private void SizeToPrimary(bool width, bool height)
        {
            List<Control> list = SelectedControls();
            for (int i = 1; i < list.Count; i++)
            {
                Rectangle b = list[i].Bounds;
                if (width) b.Width = list[0].Width;
                if (height) b.Height = list[0].Height;
                SetBounds(list[i], b);
            }
            _root.Invalidate();
        }

        /// <summary>
        /// 首尾控件不动，中间的控件等间距排开
        /// </summary>
        private void MakeSpaceEqual(bool horizontal)
        {
            List<Control> list = SelectedControls();
            if (list.Count < 3)
                return;
            list.Sort(delegate(Control a, Control b) { return horizontal ? a.Left.CompareTo(b.Left) : a.Top.CompareTo(b.Top); });
            int total = 0;
            foreach (Control c in list)
            {
                total += horizontal ? c.Width : c.Height;
            }
            Control first = list[0], last = list[list.Count - 1];
            int span = horizontal ? last.Right - first.Left : last.Bottom - first.Top;
            float gap = (span - total) / (float)(list.Count - 1);
            float pos = (horizontal ? first.Right : first.Bottom) + gap;
            for (int i = 1; i < list.Count - 1; i++)
            {
                Rectangle b = list[i].Bounds;
                if (horizontal) b.X = (int)Math.Round(pos); else b.Y = (int)Math.Round(pos);
                SetBounds(list[i], b);
                pos += (horizontal ? b.Width : b.Height) + gap;
            }
            _root.Invalidate();
        }

        #endregion
    }
}
