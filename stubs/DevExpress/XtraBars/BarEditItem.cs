// Stand-in (written from the project's callers) for the DevExpress bars: an editor on a bar. Each
// link shows an editor made from the item's repository item (Edit), hosted in the tool bar; the
// item's EditValue and the editors' values follow each other.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarEditItem : BarItem
    {
        private const int DefaultWidth = 100;
        private RepositoryItem m_edit;
        private object m_editValue;
        private bool m_showing;

        public RepositoryItem Edit
        {
            get { return m_edit; }
            set { m_edit = value; }
        }

        public object EditValue
        {
            get { return m_editValue; }
            set
            {
                if (Equals(m_editValue, value))
                {
                    return;
                }
                m_editValue = value;
                UpdateViews();
                if (EditValueChanged != null)
                {
                    EditValueChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler EditValueChanged;

        internal override ToolStripItem NewView(LinkPersistInfo link, bool inMenu)
        {
            Control editor = m_edit == null ? null : m_edit.CreateEditor();
            if (editor == null)
            {
                editor = new TextBox();
            }
            int width = link.Width > 0 ? link.Width : DefaultWidth;
            editor.Size = new Size(width, editor.Height);
            BaseEdit edit = editor as BaseEdit;
            if (edit != null)
            {
                edit.EditValueChanged += delegate { TakeValue(edit.EditValue); };
            }
            else
            {
                editor.TextChanged += delegate { TakeValue(editor.Text); };
            }
            ToolStripControlHost view = new EditorHost(editor);
            view.AutoSize = false;
            view.Size = new Size(width, editor.Height);
            return view;
        }

        /// <summary>
        /// Hosts an editor at its own height, centred in a taller bar row.
        /// </summary>
        private class EditorHost : ToolStripControlHost
        {
            private readonly int m_height;

            public EditorHost(Control editor)
                : base(editor)
            {
                m_height = editor.Height;
            }

            protected override void OnBoundsChanged()
            {
                Rectangle bounds = Bounds;
                int height = Math.Min(m_height, bounds.Height);
                Control.Bounds = new Rectangle(bounds.X, bounds.Y + (bounds.Height - height) / 2, bounds.Width, height);
            }

            /// <summary>
            /// Transparent, so that the row around the editor keeps the bar's background (the
            /// host would be filled with the editor's colour); setting it colours the editor.
            /// </summary>
            public override Color BackColor
            {
                get { return Color.Transparent; }
                set { Control.BackColor = value; }
            }
        }

        private void TakeValue(object value)
        {
            if (!m_showing)
            {
                EditValue = value;
            }
        }

        internal override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            Control editor = ((ToolStripControlHost)view).Control;
            m_showing = true;
            try
            {
                BaseEdit edit = editor as BaseEdit;
                if (edit != null)
                {
                    edit.EditValue = m_editValue;
                }
                else
                {
                    editor.Text = Convert.ToString(m_editValue);
                }
            }
            finally
            {
                m_showing = false;
            }
        }
    }
}
