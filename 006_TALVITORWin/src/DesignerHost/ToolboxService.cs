using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace TALVITOR.Win.DesignerHost
{
    /// <summary>
    /// 设计面板的工具箱：保存加入的工具项和选中的工具项
    /// </summary>
    public class ToolboxService : IToolboxService
    {
        public DesignerPanel designPanel;
        private List<ToolboxItem> _items = new List<ToolboxItem>();
        private ToolboxItem _selectedItem;
        private string _selectedCategory = string.Empty;

        public void AddToolboxItem(ToolboxItem toolboxItem)
        {
            AddToolboxItem(toolboxItem, null);
        }

        public void AddToolboxItem(ToolboxItem toolboxItem, string category)
        {
            if (!_items.Contains(toolboxItem))
                _items.Add(toolboxItem);
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem)
        {
            _items.Remove(toolboxItem);
            if (_selectedItem == toolboxItem)
                _selectedItem = null;
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category)
        {
            RemoveToolboxItem(toolboxItem);
        }

        public ToolboxItem GetSelectedToolboxItem()
        {
            return _selectedItem;
        }

        public ToolboxItem GetSelectedToolboxItem(IDesignerHost host)
        {
            return _selectedItem;
        }

        public void SetSelectedToolboxItem(ToolboxItem toolboxItem)
        {
            _selectedItem = toolboxItem;
        }

        /// <summary>
        /// 工具项用过一次后取消选中
        /// </summary>
        public void SelectedToolboxItemUsed()
        {
            _selectedItem = null;
        }

        public ToolboxItemCollection GetToolboxItems()
        {
            return new ToolboxItemCollection(_items.ToArray());
        }

        public ToolboxItemCollection GetToolboxItems(string category)
        {
            return GetToolboxItems();
        }

        public ToolboxItemCollection GetToolboxItems(IDesignerHost host)
        {
            return GetToolboxItems();
        }

        public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host)
        {
            return GetToolboxItems();
        }

        public bool IsToolboxItem(object serializedObject)
        {
            return serializedObject is ToolboxItem;
        }

        public bool IsToolboxItem(object serializedObject, IDesignerHost host)
        {
            return IsToolboxItem(serializedObject);
        }

        public ToolboxItem DeserializeToolboxItem(object serializedObject)
        {
            return serializedObject as ToolboxItem;
        }

        public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host)
        {
            return DeserializeToolboxItem(serializedObject);
        }

        public object SerializeToolboxItem(ToolboxItem toolboxItem)
        {
            return toolboxItem;
        }

        public bool IsSupported(object serializedObject, ICollection filterAttributes)
        {
            return IsToolboxItem(serializedObject);
        }

        public bool IsSupported(object serializedObject, IDesignerHost host)
        {
            return IsToolboxItem(serializedObject);
        }

        public CategoryNameCollection CategoryNames
        {
            get { return new CategoryNameCollection(new string[] { _selectedCategory }); }
        }

        public string SelectedCategory
        {
            get { return _selectedCategory; }
            set { _selectedCategory = value ?? string.Empty; }
        }

        public void AddCreator(ToolboxItemCreatorCallback creator, string format)
        {
        }

        public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host)
        {
        }

        public void RemoveCreator(string format)
        {
        }

        public void RemoveCreator(string format, IDesignerHost host)
        {
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host)
        {
            AddToolboxItem(toolboxItem);
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host)
        {
            AddToolboxItem(toolboxItem);
        }

        public void Refresh()
        {
        }

        /// <summary>
        /// 选中工具项时设计面板上显示十字光标
        /// </summary>
        public bool SetCursor()
        {
            if (_selectedItem == null)
                return false;
            Cursor.Current = Cursors.Cross;
            return true;
        }
    }
}
