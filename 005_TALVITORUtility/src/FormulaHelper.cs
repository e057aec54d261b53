/*
 * Substitutes values for bracketed variable names in a formula string and can check the formula
 * first. With validation on, the counts of parentheses and of square brackets must each balance,
 * and every bracketed name must have a value. The original formula is also attached as an int
 * expression column to a throwaway DataTable whose int columns carry the variable names, so the
 * DataTable expression parser rejects bad syntax. The result is the substituted text, not an
 * evaluated value.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Text;
using TALVITOR.Utility.Properties;

#endregion

namespace TALVITOR.Utility
{
    public class FormulaHelper
    {
        /// <summary>
        /// formula must not be null, and htVariants must not be null once the formula contains '['.
        /// Without Validate, a name with no entry in htVariants is copied through unchanged.
        /// </summary>
        public static string ResolveFormula(string formula, Hashtable htVariants, bool Validate)
        {
            var length = formula.Length;
            if (length == 0)
            {
                return string.Empty;
            }
            if (Validate)
            {
                // Only the final counts are compared: a positive count means more openers than
                // closers, and a negative one means the reverse.
                var bracketDepth = 0;
                var braceDepth = 0;
                for (var j = 0; j < length; j++)
                {
                    var ch = formula[j];
                    if (ch == '(')
                    {
                        braceDepth++;
                    }
                    else if (ch == ')')
                    {
                        braceDepth--;
                    }
                    else if (ch == '[')
                    {
                        bracketDepth++;
                    }
                    else if (ch == ']')
                    {
                        bracketDepth--;
                    }
                }
                if (braceDepth > 0)
                {
                    throw new Exception(TALVITOR.Utility.Properties.Resources.CL_ExLeftBraceBigRight);
                }
                if (braceDepth < 0)
                {
                    throw new Exception(TALVITOR.Utility.Properties.Resources.CL_ExRightBraceBigLeft);
                }
                if (bracketDepth > 0)
                {
                    throw new Exception(TALVITOR.Utility.Properties.Resources.CL_ExLeftBracketBigRight);
                }
                if (bracketDepth < 0)
                {
                    throw new Exception(TALVITOR.Utility.Properties.Resources.CL_ExRightBracketBigLeft);
                }
            }
            // The table exists only so that adding columns makes the expression parser check names
            // and syntax; it is never returned.
            DataTable table = null;
            if (Validate)
            {
                table = new DataTable();
            }
            var strFordmula = formula;
            var index = strFordmula.IndexOf('[');
            var closeIndex = -1;
            if (index == -1)
            {
                if (!Validate)
                {
                    return formula;
                }
                // Adding an expression column parses it, so invalid syntax throws here even when
                // the formula has no variables.
                var column = new DataColumn(TALVITOR.Utility.Properties.Resources.CL_InputFormula, typeof(int), formula);
                table.Columns.Add(column);
                return formula;
            }
            var builder = new StringBuilder();
            // The builder always ends just after the current '['; each pass appends the value and
            // then the right-bracket text.
            builder.Append(strFordmula.Substring(0, index + 1));
            while (index != -1)
            {
                closeIndex = strFordmula.IndexOf(']');
                // The search for ']' starts at the beginning of the remaining text, and with no
                // ']' the whole remainder becomes the name. Example: with a=2 and b=3, "[a]+[b]"
                // becomes "[2", the right-bracket text, "+[3" and that text again.
                var variant = (closeIndex > 0) ? strFordmula.Substring(index + 1, closeIndex - index - 1) : strFordmula;
                if (Validate && !table.Columns.Contains(variant))
                {
                    var column = new DataColumn(variant, typeof(int));
                    table.Columns.Add(column);
                }
                if (htVariants.Contains(variant))
                {
                    variant = htVariants[variant].ToString();
                }
                else if (Validate)
                {
                    throw new Exception(string.Concat(TALVITOR.Utility.Properties.Resources.CL_ExValueNotSet, variant, TALVITOR.Utility.Properties.Resources.CL_HelpTips));
                }
                builder.Append(variant);
                builder.Append(TALVITOR.Utility.Properties.Resources.CL_RightBracket);
                // With no ']' the whole remainder was used as the name, so the loop ends.
                strFordmula = (closeIndex >= 0) ? strFordmula.Substring(closeIndex + 1) : string.Empty;
                index = strFordmula.IndexOf('[');
                if (index != -1)
                {
                    builder.Append(strFordmula.Substring(0, index + 1));
                }
            }
            // Appends any text after the last bracketed name.
            builder.Append(strFordmula);
            if (Validate)
            {
                // Parses the original formula against the int columns named after its variables.
                var column = new DataColumn(TALVITOR.Utility.Properties.Resources.CL_InputFormula, typeof(int), formula);
                table.Columns.Add(column);
            }
            return builder.ToString();
        }
    }
}
