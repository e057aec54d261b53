/*
 * Pairs a field of the grid being edited with a field of the reference lookup result, so a chosen
 * record's value can be copied into that grid column; the one-argument constructor uses one name
 * for both sides.
 */
namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 参照表格的列对象
    /// </summary>
    public struct ReferenceGridColumn
    {
        /// <summary>
        /// 参照目标的表格对象对应的字段
        /// </summary>
        public string GridFieldName;

        /// <summary>
        /// 参照档案返回的表的对应的值
        /// </summary>
        public string ReferenceFieldName;

        public ReferenceGridColumn(string gridFieldName, string referenceFieldName)
        {
            GridFieldName = gridFieldName;
            ReferenceFieldName = referenceFieldName;
        }

        public ReferenceGridColumn(string fieldName)
            : this(fieldName, fieldName)
        {
        }
    }
}
