/*
 * Customer data access built on BaseData: it reads a customer's available credit through a stored
 * procedure, sums receivable or payable totals with an inline query, and merges one customer into
 * another inside a transaction. The procedure calls pass values as typed SqlParameters, while the
 * sum query builds its SQL text directly.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlTypes;
using TALVITOR.Utility;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.BaseItem
{
    /// <summary>
    /// Summary description for CustomerHelper
    /// </summary>
    public class CustomerHelper : BaseData
    {
        private void _Init()
        {
        }

        /// <summary>
        /// 获得可用信用额
        /// </summary>
        /// <param name="cusCode"></param>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public DataTable GetCusPreFundBalance(string cusCode,long orderId,int fromType)
        {
            // The parameter names and types must match those declared by Pd_GetCusPreFundBalance.
            SqlParameter[] p = new SqlParameter[3];
            p[0] = new SqlParameter("@u_code", SqlDbType.NVarChar,50);
            p[0].Value = cusCode;
            p[1] = new SqlParameter("@f_order_id", SqlDbType.BigInt);
            p[1].Value = orderId;
            p[2] = new SqlParameter("@fromtype", SqlDbType.Int);
            p[2].Value = fromType;
            return ExecuteTable("Pd_GetCusPreFundBalance", p);
        }

        /// <summary>
        /// 获得客户应付
        /// </summary>
        /// <param name="cuscode"></param>
        /// <returns></returns>
        public decimal GetCustomerRPable(string cuscode,long orderid,int payflag)
        {
            // Doubling single quotes keeps the code inside the string literal, so O'Neil becomes
            // O''Neil; a null code concatenates as an empty string.
            string safeCode = cuscode == null ? null : cuscode.Replace("'", "''");
            return TypeConvert.ToDecimal(ExecuteScalar("select sum(c_total) from fc_cusrpable where c_cuscode='" + 
                safeCode + "' and c_order_id=" + orderid.ToString() + " and c_payflag=" + payflag.ToString()));
        }

        /// <summary>
        /// 合并客户
        /// </summary>
        /// <param name="sourceCusCode"></param>
        /// <param name="targetCusCode"></param>
        public void MergerCustomer(string sourceCusCode,string targetCusCode)
        {
            SqlParameter[] p = new SqlParameter[2];
            p[0]= new SqlParameter("@sourceCode",SqlDbType.NVarChar,50);
            p[0].Value=sourceCusCode;
            p[1]=new SqlParameter("@targetCode",SqlDbType.NVarChar,50);
            p[1].Value=targetCusCode;
            // The transaction opens before the procedure runs so that the merge commits or rolls
            // back as one unit.
            BeginTran();
            try
            {
                ExecuteNonQuery("Pd_Merger_Customer", p);
                CommitTran();
            }
            catch
            {
                RollbackTran();
                // Rethrowing after rollback passes the original exception to the caller with its
                // stack trace intact.
                throw;
            }
        }
    }
}
