/*
 * Builds tree columns from a list of column definitions and fills the tree in unbound mode from
 * DataTable rows, either flat under an optional caption root or nested by code prefix. Each fill
 * clears the existing nodes between BeginUnboundLoad and EndUnboundLoad. The node Tag holds each
 * row's code, or a chosen key column, and it is what both the nesting logic and FindNodeByTagValue
 * compare against. MouseNode and GetSubNode locate nodes under the cursor or beneath a given
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using TALVITOR.Win.BaseItem;
using TALVITOR.Utility;


namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 树形显示视图类，从DevExpress.XtraTreeList.TreeList继承
    /// </summary>
    public class CLTreeList : TreeList
    {
        public CLTreeList()
        {
        }

        #region 节点定位处理

        /// <summary>
        /// 返回当前鼠标定位的节点。
        /// </summary>
        public TreeListNode MouseNode
        {
            get
            {
                // CalcHitInfo works in control coordinates, so the screen-based mouse position is
                // converted with PointToClient first.
                TreeListHitInfo hitInfo = this.CalcHitInfo(PointToClient(Control.MousePosition));
                if (hitInfo == null)
                {
                    return null;
                }
                else
                {
                    return hitInfo.Node;
                }
            }
        }

        #endregion

        #region 树形视图初始化方法

        /// <summary>
        /// 创建树型信息栏位定义。
        /// </summary>
        /// <param name="lstColumns">信息栏位定义</param>
        public void CreateTreeColumn(List<BaseItemGridColumn> lstColumns)
        {
            this.Columns.Clear();
            // Columns are collected into an array and added with one AddRange call.
            TreeListColumn[] cols = new TreeListColumn[lstColumns.Count];

            for (int k = 0; k < lstColumns.Count; k++)
            {
                BaseItemGridColumn itemCol = lstColumns[k];
                TreeListColumn col = new TreeListColumn();
                // FieldName and Name both take ColName, so a column can be found by the same name
                // used for the data field.
                col.FieldName = col.Name = itemCol.ColName;
                col.Caption = itemCol.ColCaption;
                // A width of zero or less hides the column. Visible columns take their list
                // position k as display order, so the tree column index always equals the list
                // index, which LoadDataRows relies on.
                if (itemCol.ColWidth > 0)
                {
                    col.Width = itemCol.ColWidth;
                    col.Visible = true;
                    col.VisibleIndex = k;
                }
                else
                {
                    col.Visible = false;
                }
                col.OptionsColumn.AllowMoveToCustomizationForm = false;
                
                cols[k] = col;
            }
            this.Columns.AddRange(cols);
        }

        /// <summary>
        /// 查询表格非绑定树节点
        /// </summary>
        /// <param name="caption">树栏位标题</param>
        /// <param name="tblList">加载数据</param>
        /// <param name="itemFormat_Is_CodeAndName">是名称和代号合并显示</param>
        /// <param name="multiGrade">是否以节点编码标识多级关系</param>
        public void FillTreeNodeUnbound(string caption, DataTable tblList, bool itemFormat_Is_CodeAndName, bool multiGrade)
        {
            this.BeginUnboundLoad();
            try
            {
                // A single caption column is created only when the tree has none, so columns built
                // earlier are kept as they are.
                if (this.Columns.Count==0)
                {
                    TreeListColumn col = this.Columns.Add();
                    col.Caption = caption;
                    col.Visible = true;
                    col.OptionsColumn.AllowMoveToCustomizationForm = false;
                }
                this.Nodes.Clear();
                TreeListNode last = null;
                TreeListNode topNode = null;
                // A non-empty caption adds a root node whose Tag is empty. Otherwise topNode stays
                // null and rows are appended with a null parent.
                if (caption.Length > 0)
                {
                    topNode = this.AppendNode(new object[] { caption }, -1);
                    topNode.Tag = string.Empty;
                }

                string strCode = string.Empty;
                string showCaption;
                foreach (DataRow dr in tblList.Rows)
                {
                    // Column 0 is the row's code. Column 1 is read only for the combined format,
                    // where code "01" and name "Cash" show as "[01]Cash".
                    strCode = TypeConvert.ToString(dr[0]);
                    showCaption = (itemFormat_Is_CodeAndName ? ("[" + TypeConvert.ToString(dr[0]) + "]" + TypeConvert.ToString(dr[1])) : strCode);
                    // Rows must arrive with parents before their children. The loop walks up from
                    // the previous node until it finds one whose Tag is shorter than the current
                    // code. With rows "01", "0101", "0102", "02", node "0101" nests under "01",
                    // "0102" climbs back to "01", and "02" climbs to the root, whose empty Tag is
                    // a prefix of every code.
                    if (multiGrade)
                    {
                        while (last != null && last.Tag.ToString().Length >= strCode.Length)
                        {
                            last = last.ParentNode;
                        }
                        if (last == null)
                        {
                            last = AppendNode(new object[] { showCaption }, topNode);

                        }
                        else
                        {
                            if (strCode.IndexOf(last.Tag.ToString()) == 0)
                            {
                                last = AppendNode(new object[] { showCaption }, last);
                            }
                            else
                            {
                                // A code that does not start with its nearest shorter ancestor's
                                // code is dropped, and last is left unchanged. For example, with
                                // no caption root, "0299" read after "01" is dropped.
                                continue;
                            }
                        }
                    }
                    else
                    {
                        last = this.AppendNode(new object[] { showCaption }, topNode);
                    }
                    // The code is stored so the next rows' length and prefix tests can use it.
                    last.Tag = strCode;
                }
                if (topNode != null)
                {
                    topNode.Expanded = true;
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                // EndUnboundLoad runs in finally, so the tree leaves batch-load mode even when a
                // row throws.
                this.EndUnboundLoad();
            }
        }

        /// <summary>
        /// 查询表格树节点
        /// </summary>
        /// <param name="caption">树栏位标题</param>
        /// <param name="lstColumns">信息栏位定义</param>
        /// <param name="tblList">加载数据</param>
        /// <param name="multiGrade">是否以节点编码标识多级关系</param>
        public void FillTreeNode(string caption, List<BaseItemGridColumn> lstColumns, DataTable tblList,  bool multiGrade)
        {
            // An empty key column name makes each node's Tag the string value of the first defined
            // column.
            this.FillTreeNode(caption, lstColumns, tblList, string.Empty, multiGrade);
        }

        /// <summary>
        /// 查询表格树节点
        /// </summary>
        /// <param name="caption">树栏位标题</param>
        /// <param name="lstColumns">信息栏位定义</param>
        /// <param name="tblList">加载数据</param>
        /// <param name="primaryColumnName">指定节点的PK栏位值为节点的TAG</param>
        /// <param name="multiGrade">是否以节点编码标识多级关系</param>
        public void FillTreeNode(string caption, List<BaseItemGridColumn> lstColumns, DataTable tblList, string primaryColumnName, bool multiGrade)
        {
            this.BeginUnboundLoad();
            try
            {
                // Columns are built only when none exist. Existing columns must still line up with
                // lstColumns by index, because values are set by position.
                if (this.Columns.Count == 0)
                {
                    this.CreateTreeColumn(lstColumns);
                }                
                this.Nodes.Clear();
                TreeListNode topNode = null;
                if (caption.Length > 0)
                {
                    topNode = this.AppendNode(new object[] { caption }, -1);
                    topNode.Tag = string.Empty;
                }

                // All rows of the table are loaded, in the array order Select returns.
                this.LoadDataRows(tblList.Select(), lstColumns, topNode, primaryColumnName, multiGrade);
                if (topNode != null)
                {
                    topNode.Expanded = true;
                }
                // Column widths are fitted after loading, so they reflect the new content.
                this.BestFitColumns();
            }
            catch
            {
                throw;
            }
            finally
            {
                this.EndUnboundLoad();
            }
        }

        /// <summary>
        /// 树形结构的数据显示  lstColumns是显示数据的名称   ColDisplayFormat是标准df的格式
        /// </summary>
        /// <param name="rowsData">加载数据</param>
        /// <param name="lstColumns">信息栏位定义</param>
        /// <param name="topNode">顶级节点</param>
        /// <param name="primaryColumnName">指定节点的PK栏位值为节点的TAG</param>
        /// <param name="multiGrade">是否以节点编码标识多级关系</param>
        private void LoadDataRows(DataRow[] rowsData, List<BaseItemGridColumn> lstColumns, TreeListNode topNode, string primaryColumnName, bool multiGrade)
        {
            if (lstColumns.Count == 0)
            {
                throw new System.Exception("显示列没有定义！");
            }
            string tempValue = string.Empty;
            // The first definition names the code column. Its value fills the node's first cell
            // and drives the nesting.
            string pk = lstColumns[0].ColName;
            TreeListNode last = null;
            foreach (DataRow dr in rowsData)
            {
                tempValue = TypeConvert.ToString(dr[pk]);
                if (multiGrade)
                {
                    // This is the same prefix walk as FillTreeNodeUnbound. When primaryColumnName
                    // is given, though, the comparisons use the string form of that key column,
                    // because that is what Tag holds.
                    while (last != null && last.Tag.ToString().Length >= tempValue.Length)
                    {
                        last = last.ParentNode;
                    }
                    if (last == null)
                    {
                        if (topNode == null)
                        {
                            last = this.AppendNode(new object[] { dr[pk] }, -1);
                        }
                        else
                        {
                            last = this.AppendNode(new object[] { dr[pk] }, topNode);
                        }
                    }
                    else
                    {
                        if (tempValue.IndexOf(last.Tag.ToString()) == 0)
                        {
                            last = AppendNode(new object[] { dr[pk] }, last);
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                else if(topNode==null)
                {
                    last = this.AppendNode(new object[] { dr[pk] }, -1);
                }
                else
                {
                    last = this.AppendNode(new object[] { dr[pk] }, topNode);
                }
                // Tag takes the key column's raw value when one is named, and the code string
                // otherwise.
                last.Tag = primaryColumnName.Length>0 ? dr[primaryColumnName] : tempValue;
                // Index 0 was already filled by AppendNode, so j starts at 1. Each j is used both
                // as the tree column index and as the list index.
                for (int j = 1; j < lstColumns.Count; j++)
                {
                    // A formatted column gets a value only when its data type is decimal or
                    // DateTime; a formatted column of any other type stays empty. For example,
                    // format "N2" turns 1234.5 into "1,234.50" under an en-US culture.
                    if (lstColumns[j].ColFormat.Length > 0)
                    {
                        Type t = dr.Table.Columns[lstColumns[j].ColName].DataType;
                        if (t == typeof(decimal))
                        {
                            last.SetValue(j, TypeConvert.ToDecimal(dr[lstColumns[j].ColName]).ToString(lstColumns[j].ColFormat));
                        }
                        else if (t == typeof(System.DateTime))
                        {
                            last.SetValue(j, TypeConvert.ToDate(dr[lstColumns[j].ColName]).ToString(lstColumns[j].ColFormat));
                        }
                    }
                    else
                    {
                        last.SetValue(j, dr[lstColumns[j].ColName]);
                    }
                }                
            }
        }

        /// <summary>
        /// 遍历数节点。
        /// </summary>
        /// <param name="tagValue">节点的TAG值</param>
        /// <returns>找到的节点，未找到返回null</returns>
        public TreeListNode FindNodeByTagValue(string tagValue)
        {
            // The search is depth-first in display order and returns the first match. Tags are
            // compared as strings, so non-string key Tags can still be found by their text.
            foreach (TreeListNode node in this.Nodes)
            {
                if (TypeConvert.ToString(node.Tag) == tagValue)
                {
                    return node;
                }
                else if (node.Nodes.Count > 0)
                {
                    TreeListNode foundNode = this.FindNodeByTagValue(node, tagValue);
                    if (foundNode != null)
                    {
                        return foundNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 遍历数据节点递归方法。
        /// </summary>
        /// <param name="parentNode">上级节点</param>
        /// <param name="tagValue">节点的TAG值</param>
        /// <returns>找到的节点，未找到返回null</returns>
        private TreeListNode FindNodeByTagValue(TreeListNode parentNode, string tagValue)
        {
            // The recursive step applies the same test to each child and its subtree before moving
            // on to the next sibling.
            foreach (TreeListNode node in parentNode.Nodes)
            {
                if (TypeConvert.ToString(node.Tag) == tagValue)
                {
                    return node;
                }
                else if (node.Nodes.Count > 0)
                {
                    TreeListNode foundNode = this.FindNodeByTagValue(node, tagValue);
                    if (foundNode != null)
                    {
                        return foundNode;
                    }
                }
            }
            return null;
        }

        #endregion
        
        #region 树节点操作
        
        /// <summary>
        /// 返回子节点。
        /// </summary>
        /// <param name="parentNode">上级节点</param>
        /// <param name="isEndSubNode">是否返回末级节点</param>
        /// <returns>子节点，无子节点返回null</returns>
        public TreeListNode GetSubNode(TreeListNode parentNode, bool isEndSubNode)
        {
            // parentNode must not be null. With isEndSubNode set, the search follows the first
            // child at each level down to a leaf, so a chain A, B, C of first children returns C.
            if (parentNode.Nodes.Count == 0)
            {
                return null;
            }
            else if (!isEndSubNode) //返回首个节点
            {
                return parentNode.Nodes[0];
            }
            else //返回末级节点
            {
                TreeListNode nodeChild = parentNode.Nodes[0];
                if (nodeChild.Nodes.Count == 0)
                {
                    return nodeChild;
                }
                else
                {
                    return this.GetSubNode(nodeChild, true);
                }
            }
        }

        #endregion
    }
}
