using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace TALVITOR.Win.DesignerHost
{
    /// <summary>
    /// 选中的组件。第一个为主选中组件（对齐、同大小以它为准）
    /// </summary>
    internal class SelectionService : ISelectionService
    {
        private DesignerHost _host;
        private List<object> _selection = new List<object>();

        public SelectionService(DesignerHost host)
        {
            _host = host;
        }

        public event EventHandler SelectionChanged;
        public event EventHandler SelectionChanging;

        public object PrimarySelection
        {
            get { return _selection.Count > 0 ? _selection[0] : null; }
        }

        public int SelectionCount
        {
            get { return _selection.Count; }
        }

        public bool GetComponentSelected(object component)
        {
            return _selection.Contains(component);
        }

        public ICollection GetSelectedComponents()
        {
            return _selection.ToArray();
        }

        public void SetSelectedComponents(ICollection components)
        {
            SetSelectedComponents(components, SelectionTypes.Replace);
        }

        /// <summary>
        /// 空集合清除选中。Toggle、Add、Remove 改变现有选中，
        /// Primary 把已选中的组件设为主选中，其他方式替换选中
        /// </summary>
        public void SetSelectedComponents(ICollection components, SelectionTypes selectionType)
        {
            List<object> list = new List<object>();
            if (components != null)
            {
                foreach (object obj in components)
                {
                    IComponent comp = obj as IComponent;
                    if (comp != null && comp.Site != null && comp.Site.Container == _host && !list.Contains(comp))
                        list.Add(comp);
                }
            }
            List<object> result = new List<object>(_selection);
            if ((selectionType & SelectionTypes.Toggle) != 0)
            {
                foreach (object comp in list)
                {
                    if (!result.Remove(comp))
                        result.Add(comp);
                }
            }
            else if ((selectionType & SelectionTypes.Add) != 0)
            {
                foreach (object comp in list)
                {
                    if (!result.Contains(comp))
                        result.Add(comp);
                }
            }
            else if ((selectionType & SelectionTypes.Remove) != 0)
            {
                foreach (object comp in list)
                {
                    result.Remove(comp);
                }
            }
            else if ((selectionType & SelectionTypes.Primary) != 0 && list.Count == 1 && result.Contains(list[0]))
            {
                result.Remove(list[0]);
                result.Insert(0, list[0]);
            }
            else
            {
                result = list;
            }
            Change(result);
        }

        internal void RemoveComponent(object component)
        {
            if (_selection.Contains(component))
            {
                List<object> result = new List<object>(_selection);
                result.Remove(component);
                Change(result);
            }
        }

        private void Change(List<object> result)
        {
            // Selecting the same components again still raises the events, which redraws the handles.
            if (SelectionChanging != null)
                SelectionChanging(this, EventArgs.Empty);
            _selection = result;
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }
    }
}
