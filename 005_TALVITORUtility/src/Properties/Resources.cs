namespace TALVITOR.Utility.Properties
{
    /// <summary>
    /// FormulaHelper使用的提示信息
    /// </summary>
    internal class Resources
    {
        internal static string CL_ExLeftBraceBigRight
        {
            get { return "公式中的左括号“(”多于右括号“)”"; }
        }

        internal static string CL_ExRightBraceBigLeft
        {
            get { return "公式中的右括号“)”多于左括号“(”"; }
        }

        internal static string CL_ExLeftBracketBigRight
        {
            get { return "公式中的左中括号“[”多于右中括号“]”"; }
        }

        internal static string CL_ExRightBracketBigLeft
        {
            get { return "公式中的右中括号“]”多于左中括号“[”"; }
        }

        /// <summary>
        /// 校验公式时表达式列的列名
        /// </summary>
        internal static string CL_InputFormula
        {
            get { return "InputFormula"; }
        }

        internal static string CL_ExValueNotSet
        {
            get { return "公式中的项目没有设置值: ["; }
        }

        internal static string CL_HelpTips
        {
            get { return "]，请检查公式中的项目名称。"; }
        }

        internal static string CL_RightBracket
        {
            get { return "]"; }
        }
    }
}
