/*
 * Resolves a code typed by the user against a reference list and returns the selected primary key
 * and, in one method, display values. Most lookup methods first query
 * ReferenceBaseItem.ReferenceBaseItemByValue with the typed value and filter, then branch on the
 * row count. No rows returns false, returns null or throws, depending on the method; one row is
 * taken directly; several rows open frmReferenceBaseItem with the value wrapped in percent signs
 * so the user can pick. RefrencebyForm and RefrenceMultibyForm skip the query and open the picker
 * at once, optionally reusing a form the caller keeps between calls. An empty typed value returns
 * before any query, and exceptions from the query or from building the form reach the caller
 * unchanged.
 */
using System;
using System.Collections.Generic;
using TALVITOR.DAL.BaseItem;
using TALVITOR.Utility;
using TALVITOR.Win.Properties;
using System.Windows.Forms;
using TALVITOR.DBUtility;
using System.Data;

namespace TALVITOR.Win.Reference
{
    /// <summary>
    /// 参照公用类。
    /// </summary>
    public class ReferenceHelper
    {
        /// <summary>
        /// 参照编码基于编码匹配查询。该方法会根据返回的记录数量进行变化。<br />
        /// 1.如果返回的记录为0，则返回即可；2.如果返回记录为1，则直接返回；3.如果返回记录大于1，则弹出窗体进行选择。
        /// </summary>
        /// <param name="referenceCode"></param>
        /// <param name="findvalue">输入的查询值</param>
        /// <param name="refrenceFilter"></param>
        /// <param name="dispValue1">获取的第2个返回参数的值</param>
        /// <param name="dispValue2">获取的第3个返回参数的值</param>
        /// <param name="dispValue3">获取的第4个返回参数的值</param>
        /// <param name="keyValue">主键值</param>
        /// <returns>返回true表示完成填值，返回false表示放弃选择</returns>
        public static bool RefrenceCodingbyCode(string referenceCode, string findvalue, string refrenceFilter,
            ref string keyValue, ref string dispValue1, ref string dispValue2, ref string dispValue3)
        {
            // Empty input counts as a successful clear: all four outputs become empty and true is
            // returned, so the caller's fields are reset rather than left with old values.
            if (findvalue.Length == 0)
            {
                keyValue = "";
                dispValue1 = "";
                dispValue2 = "";
                dispValue3 = "";
                return true;
            }

            try
            {
                // A new ReferenceBaseItem is built from referenceCode on every call.
                ReferenceBaseItem reItem = new ReferenceBaseItem(referenceCode);
                DataTable dt = reItem.ReferenceBaseItemByValue(findvalue, refrenceFilter);
                switch (dt.Rows.Count)
                {
                    // No match returns false and leaves keyValue and the display values as the
                    // caller passed them.
                    case 0:
                        return false;
                    case 1:
                        {
                            DataRow dr = dt.Rows[0];
                            // Missing columns give empty strings. For example, a two-column result
                            // fills keyValue from column 0 and dispValue1 from column 1, while
                            // dispValue2 and dispValue3 become empty.
                            int columnCount = dt.Columns.Count;
                            keyValue = TypeConvert.ToString(dr[0]);
                            dispValue1 = columnCount > 1 ? TypeConvert.ToString(dr[1]) : "";
                            dispValue2 = columnCount > 2 ? TypeConvert.ToString(dr[2]) : "";
                            dispValue3 = columnCount > 3 ? TypeConvert.ToString(dr[3]) : "";
                        }
                        return true;
                    default:
                        // Several matches open the picker with the typed value between percent
                        // signs, so A01 becomes %A01%; the picker's OK or cancel decides the
                        // return value.
                        return RefrenceCodingbyForm(referenceCode, "%" + findvalue + "%", refrenceFilter, ref keyValue,
                            ref dispValue1, ref dispValue2, ref dispValue3);
                }
            }
            catch
            {
                // Rethrows with the original stack trace, so query failures reach the caller as
                // they were raised.
                throw;
            }
        }

        /// <summary>
        /// 参照编码基于窗体。该方法会弹出窗体进行选择。
        /// </summary>
        /// <param name="referenceCode"></param>
        /// <param name="refrenceFilter"></param>
        /// <returns>返回true表示完成填值，返回false表示放弃选择</returns>
        /// <param name="dispValue1">获取的第2个返回参数的值</param>
        /// <param name="dispValue2">获取的第3个返回参数的值</param>
        /// <param name="dispValue3">获取的第4个返回参数的值</param>
        /// <param name="keyValue">主键值</param>
        public static bool RefrenceCodingbyForm(string referenceCode, string refrenceFilter,
            ref string keyValue, ref string dispValue1, ref string dispValue2, ref string dispValue3)
        {
            // Opens the picker with an empty search value; the result rules are those of the
            // overload below.
            return RefrenceCodingbyForm(referenceCode, "", refrenceFilter, ref keyValue, ref dispValue1, ref dispValue2, ref dispValue3);
        }

        /// <summary>
        /// 参照编码基于窗体。该方法会弹出窗体进行选择。
        /// </summary>
        /// <param name="referenceCode"></param>
        /// <param name="findvalue">输入的查询值</param>
        /// <param name="refrenceFilter"></param>
        /// <param name="dispValue1">获取的第2个返回参数的值</param>
        /// <param name="dispValue2">获取的第3个返回参数的值</param>
        /// <param name="dispValue3">获取的第4个返回参数的值</param>
        /// <param name="keyValue">主键值</param>
        /// <returns>返回true表示完成填值，返回false表示放弃选择</returns>
        public static bool RefrenceCodingbyForm(string referenceCode, string findvalue, string refrenceFilter,
            ref string keyValue, ref string dispValue1, ref string dispValue2, ref string dispValue3)
        {
            // The form is created on each call from the reference code, filter and search value.
            frmReferenceBaseItem form = new frmReferenceBaseItem(referenceCode, refrenceFilter, findvalue);
            if (form.ShowDialog() == DialogResult.OK)
            {
                // On OK, all four outputs are overwritten from the form's selection; on cancel
                // they are left untouched and false is returned.
                keyValue = form.SelectedValueOfPrimary;
                dispValue1 = form.SelectedValueOfDisp1;
                dispValue2 = form.SelectedValueOfDisp2;
                dispValue3 = form.SelectedValueOfDisp3;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 存货参照
        /// </summary>
        /// <param name="rf"></param>
        /// <param name="findvalue">输入的查询值</param>
        /// <param name="refrenceFilter"></param>
        /// <returns></returns>
        public static string RefrenceInvbyCode(ReferenceBaseItem rf, string findvalue, string refrenceFilter)
        {
            // Empty input returns an empty string without querying.
            if (findvalue.Length == 0)
            {
                return string.Empty;
            }

            try
            {
                // The query uses the caller's rf, but the multi-row picker always opens the
                // ref_inventory list.
                DataTable dt = rf.ReferenceBaseItemByValue(findvalue, refrenceFilter);
                switch (dt.Rows.Count)
                {
                    case 0:
                        // No match throws with the msg_NotFindCoding resource text formatted with
                        // the typed value.
                        throw new Exception(string.Format(Resources.msg_NotFindCoding, findvalue));
                    case 1:
                        // A single row is read by the cinvcode column name, so rf's query must
                        // return that column.
                        return TypeConvert.ToString(dt.Rows[0]["cinvcode"]);
                    default:
                        //直接调用其参照
                        frmReferenceBaseItem form = new frmReferenceBaseItem("ref_inventory", refrenceFilter, "%" + findvalue + "%");

                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            return form.SelectedValueOfPrimary;
                        }
                        else
                        {
                            // Cancelling the picker throws an exception whose message is empty,
                            // instead of returning a value.
                            throw new Exception(string.Empty);
                        }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 通过客户存货编码参照
        /// </summary>
        /// <param name="rf"></param>
        /// <param name="inventoryInfo"></param>
        /// <param name="otherCode">输入的查询值</param>
        /// <param name="cusCode"></param>
        /// <returns></returns>
        public static bool RefrenceInvbyOtherCode(ReferenceBaseItem rf, ref InventoryInfo inventoryInfo, string otherCode, string cusCode)
        {
            if (otherCode.Length == 0)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 存货查询多选 
        /// </summary>
        /// <param name="rf"></param>
        /// <param name="findvalue"></param>
        /// <param name="refrenceFilter"></param>
        /// <param name="multiSelect"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<string> RefrenceInvbyCodeMulti(ReferenceBaseItem rf, 
            string findvalue, string refrenceFilter, bool multiSelect)
        {
            // Delegates with allowInputWhenReferenceFault set to false, so no match or a cancelled
            // picker throws.
            return RefrenceInvbyCodeMulti(rf,
            findvalue, refrenceFilter, multiSelect, false);
        }

        /// <summary>
        /// 存货查询多选 
        /// </summary>
        /// <param name="findvalue"></param>
        /// <param name="refrenceFilter"></param>
        /// <param name="rf"></param>
        /// <param name="multiSelect"></param>
        /// <param name="allowInputWhenReferenceFault"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<string> RefrenceInvbyCodeMulti(ReferenceBaseItem rf, 
            string findvalue, string refrenceFilter, bool multiSelect,bool allowInputWhenReferenceFault)
        {
            // Empty input returns null without a query.
            if (findvalue.Length == 0)
            {
                return null;
            }

            try
            {
                DataTable dt = rf.ReferenceBaseItemByValue(findvalue, refrenceFilter);
                switch (dt.Rows.Count)
                {
                    // With allowInputWhenReferenceFault true, null reports that nothing matched;
                    // otherwise the not-found resource message is thrown.
                    case 0:
                        if (allowInputWhenReferenceFault)
                            return null;
                        else
                            throw new System.Exception(string.Format(Resources.msg_NotFindCoding, findvalue));
                    case 1:
                        System.Collections.Generic.List<string> retList = new System.Collections.Generic.List<string>();
                        // A single row gives a one-element list holding its cinvcode value.
                        retList.Add(TypeConvert.ToString(dt.Rows[0]["cinvcode"]));
                        return retList;
                    default:
                        //直接调用其参照
                        frmReferenceBaseItem form = new frmReferenceBaseItem("ref_inventory", refrenceFilter, "%" + findvalue + "%");
                        // multiSelect decides what is read after OK: a single selection is wrapped
                        // in a one-element list, while multiple selections come from
                        // SelectedListValueOfPrimary as the form returns them.
                        form.MultiSelect = multiSelect;

                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            if (!multiSelect)
                            {
                                System.Collections.Generic.List<string> retList2 = new System.Collections.Generic.List<string>();
                                retList2.Add(TypeConvert.ToString(form.SelectedValueOfPrimary));
                                return retList2;
                            }
                            else
                                return form.SelectedListValueOfPrimary;
                        }
                        else
                        {
                            // Cancelling follows the same rule as no match: null when
                            // allowInputWhenReferenceFault is true, otherwise an exception with an
                            // empty message.
                            if (allowInputWhenReferenceFault)
                                return null;
                            else
                                throw new System.Exception(string.Empty);
                        }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 客户参照 
        /// </summary>
        /// <param name="rf"></param>
        /// <param name="findvalue"></param>
        /// <param name="refrenceFilter"></param>
        /// <returns></returns>
        public static string RefrenceCusbyCode(ReferenceBaseItem rf, string findvalue, string refrenceFilter)
        {
            // Customer counterpart of RefrenceInvbyCode: empty input gives an empty string, no
            // match throws, one row returns its ccuscode column, and several rows open the
            // ref_customer picker.
            if (findvalue.Length == 0)
            {
                return "";
            }

            try
            {
                DataTable dt = rf.ReferenceBaseItemByValue(findvalue, refrenceFilter);
                switch (dt.Rows.Count)
                {
                    case 0:
                        throw new System.Exception(string.Format(Resources.msg_NotFindCoding, findvalue));
                    case 1:
                        return TypeConvert.ToString(dt.Rows[0]["ccuscode"]);
                    default:
                        //直接调用其参照

                        frmReferenceBaseItem form = new frmReferenceBaseItem("ref_customer", refrenceFilter, "%" + findvalue + "%");
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            return TypeConvert.ToString(form.SelectedValueOfPrimary);
                        }
                        else
                        {
                            // Cancelling throws with an empty message rather than returning an
                            // empty string, so a cancel is distinguishable from empty input.
                            throw new System.Exception(string.Empty);
                        }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 多选查询
        /// </summary>
        /// <param name="rf"></param>
        /// <param name="findvalue"></param>
        /// <param name="refrenceFilter"></param>
        /// <param name="multiSelect"></param>
        /// <returns></returns>
        public static List<string> RefrenceCodingbyCodeMulti(ReferenceBaseItem rf, string findvalue, string refrenceFilter, bool multiSelect)
        {
            // Generic multi-select lookup. Unlike the inventory version, it reads column 0 of a
            // single row instead of a named column, and it opens the picker for rf.ReferenceCode
            // with the filter passed through rf.GetReferenceFilterSql, while the query itself
            // receives refrenceFilter as given.
            if (findvalue.Length == 0)
            {
                return null;
            }

            try
            {
                DataTable dt = rf.ReferenceBaseItemByValue(findvalue, refrenceFilter);
                switch (dt.Rows.Count)
                {
                    case 0:
                        // No match always throws here; there is no flag to return null instead.
                        throw new System.Exception("找不到相匹配的编码！");
                    case 1:
                        System.Collections.Generic.List<string> retList = new List<string>();
                        retList.Add(TypeConvert.ToString(dt.Rows[0][0]));
                        return retList;
                    default:
                        //直接调用其参照

                        frmReferenceBaseItem form = new frmReferenceBaseItem(rf.ReferenceCode, rf.GetReferenceFilterSql(refrenceFilter), "%" + findvalue + "%");
                        form.MultiSelect = multiSelect;
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            if (!multiSelect)
                            {
                                System.Collections.Generic.List<string> retList2 = new List<string>();
                                retList2.Add(TypeConvert.ToString(form.SelectedValueOfPrimary));
                                return retList2;
                            }
                            else
                                return form.SelectedListValueOfPrimary;
                        }
                        else
                        {
                            // Cancelling throws with an empty message.
                            throw new System.Exception(string.Empty);
                        }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 多选查询（远程服务）
        /// </summary>
        /// <param name="rf"></param>
        /// <param name="dbType"></param>
        /// <param name="findvalue"></param>
        /// <param name="refrenceFilter"></param>
        /// <param name="multiSelect"></param>
        /// <returns></returns>
        public static List<string> RefrenceCodingbyCodeMultiRemote(ReferenceBaseItem rf, DatabaseType dbType, string findvalue, string refrenceFilter, bool multiSelect)
        {
            // Same flow as RefrenceCodingbyCodeMulti, except the picker receives refrenceFilter
            // unchanged together with a false flag and dbType.
            if (findvalue.Length == 0)
            {
                return null;
            }

            try
            {
                DataTable dt = rf.ReferenceBaseItemByValue(findvalue, refrenceFilter);
                switch (dt.Rows.Count)
                {
                    case 0:
                        throw new System.Exception("找不到相匹配的编码！");
                    case 1:
                        System.Collections.Generic.List<string> retList = new List<string>();
                        retList.Add(TypeConvert.ToString(dt.Rows[0][0]));
                        return retList;
                    default:
                        //直接调用其参照

                        frmReferenceBaseItem form = new frmReferenceBaseItem(rf.ReferenceCode, refrenceFilter, "%" + findvalue + "%", false, dbType);
                        form.MultiSelect = multiSelect;
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            if (!multiSelect)
                            {
                                System.Collections.Generic.List<string> retList2 = new List<string>();
                                retList2.Add(TypeConvert.ToString(form.SelectedValueOfPrimary));
                                return retList2;
                            }
                            else
                                return form.SelectedListValueOfPrimary;
                        }
                        else
                        {
                            throw new System.Exception(string.Empty);
                        }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 直接调用其他的参照，无需输入参考码
        /// </summary>
        /// <param name="refrenceFilter"></param>
        /// <param name="referenceCode"></param>
        /// <returns></returns>
        public static string RefrencebyForm(string referenceCode, string refrenceFilter)
        {
            // No lookup: the picker opens at once and its primary value is returned, or an empty
            // string on cancel.
            frmReferenceBaseItem rfItem;
            try
            {
                rfItem = new frmReferenceBaseItem(referenceCode, refrenceFilter);
            }
            catch
            {
                throw;
            }
            if (rfItem.ShowDialog() == DialogResult.OK)
                return rfItem.SelectedValueOfPrimary;
            else
                return "";
        }

        /// <summary>
        /// 直接调用其他的参照，无需输入参考码，需要传遍frmReferenceBaseItem的参数。如果是第一次通过该方法进入参照，frmReferenceBaseItem赋值为NULL，如果不是第一次进入，无需实例化frmReferenceBaseItem，只需要直接传递已经实例化的frmReferenceBaseItem即可，这样，可以让参照加载速度变得更快。
        /// </summary>
        /// <param name="referenceCode"></param>
        /// <param name="frmReference"></param>
        /// <param name="refrenceFilter"></param>
        /// <returns></returns>
        public static string RefrencebyForm(string referenceCode, ref frmReferenceBaseItem frmReference, string refrenceFilter)
        {
            try
            {
                // The caller keeps the form in its ref variable. The first call with null creates
                // it and hands it back, and later calls only refresh its data with the new filter,
                // so referenceCode is used only at creation. ShowDialog hides a modal form on
                // close rather than disposing it, which lets the same instance be shown again.
                if (frmReference == null)
                {
                    frmReference = new frmReferenceBaseItem(referenceCode, refrenceFilter);
                }
                else
                {
                    frmReference.RefreshData(refrenceFilter);
                }
            }
            catch
            {
                throw;
            }
            if (frmReference.ShowDialog() == DialogResult.OK)
                return frmReference.SelectedValueOfPrimary;
            else
                return "";
        }

        /// <summary>
        /// 多选的参照。
        /// </summary>
        /// <param name="referenceCode"></param>
        /// <param name="frmReference"></param>
        /// <param name="refrenceFilter"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<string> RefrenceMultibyForm(string referenceCode, ref frmReferenceBaseItem frmReference, string refrenceFilter)
        {
            try
            {
                
                // MultiSelect is set to true only when the form is created here; a form passed in
                // is refreshed and shown with whatever MultiSelect it already has.
                if (frmReference == null)
                {
                    frmReference = new frmReferenceBaseItem(referenceCode, refrenceFilter);
                    frmReference.MultiSelect = true;
                }
                else
                {
                    frmReference.RefreshData(refrenceFilter);
                }
            }
            catch
            {
                throw;
            }

            // OK returns the form's selected list; cancel returns null.
            if (frmReference.ShowDialog() == DialogResult.OK)
                return frmReference.SelectedListValueOfPrimary;
            else
                return null;
        }
    }
}
