using System;

namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// 查询条件项的分类，名称即查询项(qrydict_detail.cgroupby)中的分类值。
    /// 可组合使用，如 FilterByUserCondition | FilterByCustomerLayout。
    /// </summary>
    [Flags]
    public enum FilterPart
    {
        /// <summary>
        /// Where子句条件
        /// </summary>
        WhereClause = 1,
        /// <summary>
        /// Having子句条件
        /// </summary>
        Having = 2,
        /// <summary>
        /// 交叉表的行、列条件(cField为Row或Column)
        /// </summary>
        Both = 4,
        /// <summary>
        /// 共用条件：Where与Having两部分的全部条件项
        /// </summary>
        Common = 8,
        /// <summary>
        /// 按数据结构设置的条件
        /// </summary>
        DBStructure = 16,
        /// <summary>
        /// 全部设置的条件
        /// </summary>
        AllSetting = 32,
        /// <summary>
        /// 用户输入的条件
        /// </summary>
        FilterByUserCondition = 64,
        /// <summary>
        /// 按客户布局的条件
        /// </summary>
        FilterByCustomerLayout = 128
    }
}
