/*
 * Data access for customer records: renaming customer codes, checking that a customer's name,
 * phone, address and code are not already taken, loading shop, lookup and bank-account lists, and
 * maintaining each customer's bank accounts with a single default. Every query is built as text,
 * and string values pass through EscapeSql before being placed inside quoted literals. The bank
 * add and modify paths wrap the insert or update and the default reassignment in one
 * BeginTran/CommitTran block, rolling back on any exception. Two existence checks cache their
 * first answer in instance fields, so each reflects the database as it was at the first call.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using TALVITOR.Entity.BaseItem; 
using TALVITOR.DBUtility; 
using TALVITOR.DBUtility.Common; 
using TALVITOR.DAL.Base;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItem
{
    /// <summary>
	/// 客户档案数据库访问类
	/// </summary>
	public class Customer : CommonBaseItem
	{
        /// <summary>
        /// Tri-state cache for ExistCustomerShop: -1 means not yet queried, 0 means none found, 1
        /// means found; it is never reset, so rows added later go unseen by this instance.
        /// </summary>
        private int _existCustomerShop = -1;
        /// <summary>
        /// Same tri-state cache (-1 unknown, 0 no, 1 yes) for ExistCustomerBank.
        /// </summary>
        private int _existCustomerBank = -1;

        /// <summary>
        /// 构造函数(客户档案表Customer)
        /// </summary>
        public Customer()
            : base("Customer")
        {
            _Init();
        }

        void _Init()
        {
            
        }

        /// <summary>
        /// 转义sql字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside a '...' literal, e.g. a'b
            // becomes a''b; null passes through unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 修改主表中主键的sql
        /// </summary>
        /// <param name="tblchange"></param>
        /// <returns></returns>
        protected override string BuildUpdatePrimaryKeySQL(DataTable tblchange)
        {
            // With no change table there is nothing to rename, so an empty script is returned.
            if (tblchange == null)
            {
                return string.Empty;
            }

            StringBuilder sbupdatecode = new StringBuilder();
            foreach (DataRow dr in tblchange.Rows)
            {
                // Only modified rows whose key's current value differs from its Original version
                // produce statements; added, deleted and unchanged rows are skipped, and the
                // result is empty when no key changed.
                if (dr.RowState == DataRowState.Modified)
                {
                    if (dr[_primarykey].ToString() != dr[_primarykey, DataRowVersion.Original].ToString())
                    {
                        // When ExistCol reports the Newcuscode column on WmsCustomer, the new/old
                        // code pair is first logged to Rt075; its MeisaiNo is one past the current
                        // maximum (41 gives 42), and NVL makes it 1 when Rt075 is empty.
                        if (ExistCol("WmsCustomer", "Newcuscode"))
                        {
                            sbupdatecode.AppendLine("insert into Rt075 (MeisaiNo,RecStatus,SendFlag,Cuscode,OldCuscode,SaveFlg)"
                            + " select NVL(max(MeisaiNo) + 1, 1), 1, '2', '" + EscapeSql(dr[_primarykey].ToString()) + "', '" + EscapeSql(dr[_primarykey, DataRowVersion.Original].ToString()) + "', 1 from Rt075");
                        }

                        // The WHERE uses the original key, since the row in the table still
                        // carries the old code; each statement goes on its own line through
                        // AppendLine.
                        sbupdatecode.AppendLine("Update " + _tableName + " Set " + _primarykey + " = '" + EscapeSql(dr[_primarykey].ToString())
                        + "' where " + _primarykey + " = '" + EscapeSql(dr[_primarykey, DataRowVersion.Original].ToString()) + "'");
                    }
                }
            }

            return sbupdatecode.ToString();

        }


    
        /// <summary>
        /// 验证客户属性是否已被其他客户占用，包括1:客户名称 2:客户电话 3:客户地址
        /// 客户编码与原编码相同时，只验证有变化的属性
        /// </summary>
        /// <param name="oldCusCode">原始客户编码，不为空时验证排除该客户自身</param>
        /// <param name="cusname">客户名称</param>
        /// <param name="phone">客户电话，为空时不验证</param>
        /// <param name="address">客户地址，为空时不验证</param>
        /// <returns>string.Empty表示验证通过，否则返回错误信息</returns>
        public string ValidateCustomerProperties(string oldCusCode, string cusname, string phone, string address)
        {
            string sql = String.Empty;
            string sqlWhere = String.Empty;
            // oldCusCode, phone and address must be non-null because their Length is read; an
            // empty oldCusCode means a new customer, so no row is excluded from the checks.
            if (oldCusCode.Length != 0)
            {
                sqlWhere = " and CusCode <> '" + EscapeSql(oldCusCode) + "'";
            }

            StringBuilder sb = new StringBuilder();

            bool codeChanged = true;
            // codeChanged stays true for a new customer, and the || on each check then
            // short-circuits, so RowMain is never read; for an edit with the same code, RowMain
            // must hold Original values.
            if (oldCusCode.Length > 0 && oldCusCode == this.RowMain["CusCode", DataRowVersion.Original].ToString()) //代码相同
            {
                codeChanged = false;
            }

            // Example: editing C01 with only the phone changed runs just the phone query, because
            // name and address equal their originals.
            if (codeChanged || TypeConvert.ToString(this.RowMain["CusName", DataRowVersion.Original]) != cusname)
            {
                //验证客户名称是否被占用
                sql = "select CusName from Customer where CusName = '" + EscapeSql(cusname) + "'" + sqlWhere;
                // Any returned value means another customer already uses this name; a red-font
                // error message is appended.
                if (ExecuteScalar(sql) != null) { sb.Append("<font color='red'>客户名称已被占用！</font>"); }
            }

            //电话为空，不验证
            if (phone.Length > 0 && (codeChanged || TypeConvert.ToString(this.RowMain["Phone", DataRowVersion.Original]) != phone))
            {
                //验证电话是否被占用
                sql = "select Phone from Customer where Phone = '" + EscapeSql(phone) + "'" + sqlWhere;
                if (ExecuteScalar(sql) != null)
                {
                    // Messages are joined with <br /> so several failures show on separate lines;
                    // an empty result means all checks passed.
                    if (sb.Length > 0) { sb.Append("<br />"); }
                    sb.Append("<font color='red'>客户电话已被占用！</font>");
                }
            }

            //地址为空，不验证
            if (address.Length > 0 && (codeChanged || TypeConvert.ToString(this.RowMain["Address", DataRowVersion.Original]) != address))
            {
                //验证地址是否被占用
                sql = "select Address from Customer where Address = '" + EscapeSql(address) + "'" + sqlWhere;
                if (ExecuteScalar(sql) != null)
                {
                    if (sb.Length > 0) { sb.Append("<br />"); }
                    sb.Append("<font color='red'>客户地址已被占用！</font>");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 判断该客户编码是否已被使用（或删除）
        /// </summary>
        /// <param name="cuscode"></param>
        /// <returns></returns>
        public bool CustomerCodeIsUsed(string cuscode)
        {
            // The union with wmsdb.Deletedcustomer makes codes of deleted customers count as used
            // as well.
            string sql = "select id from customer where cuscode = '" + EscapeSql(cuscode) + "' union select id from wmsdb.Deletedcustomer where cuscode = '" + EscapeSql(cuscode) + "'";
            if (ExecuteScalar(sql) != null)
            {
                return true; // 已被使用
            }
            else
            {
                return false; // 未被使用
            }
        }

        /// <summary>
        /// 判断该职员授权是否分配了店铺，default未分配
        /// </summary>
        /// <returns></returns>
        public bool ExistCustomerShop()
        {
            if (_existCustomerShop == -1)
            {
                // Only whether any CustomerShop row exists matters, so ROWNUM = 1 limits the probe
                // to one row.
                if (ExecuteScalar("select id from CustomerShop where ROWNUM = 1") == null)
                {
                    _existCustomerShop = 0; //不存在默认授权店铺列表
                }
                else
                {
                    _existCustomerShop = 1; //存在默认授权店铺列表
                }
            }

            return _existCustomerShop == 1;
        }

        /// <summary>
        /// 加载店铺列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadShopList()
        {
            // Keeps ShopParam rows whose joined ViewATTR07 shop code is null, each with ShopSeq
            // fixed at 1 and its name copied to OrgShopName.
            String sql = @"select SP.ShopCode as ShopCode, 1 as ShopSeq, SP.ShopName as ShopName, SP.ShopName as OrgShopName
                           from ShopParam SP
                            Left Join ViewATTR07 A
                            ON SP.shopcode = CASE isnull(A.Shopcode,'') WHEN '' THEN 'ZZ' else A.ShopCode END
                            where A.Shopcode IS NULL";
            return ExecuteTable(sql);
        }

        /// <summary>
        /// 客户档案表没有数据时选择默认的的店铺
        /// </summary>
        /// <returns></returns>
        public DataTable LoadDefaultGrantShopList()
        {
            // Shops other than 'ZZ' get ShopSeq '1' and 'ZZ' gets '2', so ordering by ShopSeq puts
            // 'ZZ' last.
            string sql = @"select distinct shopcode,shopname,shopname as orgshopname,'1' as ShopSeq from Shopparam where shopcode not in ('ZZ') 
union all
select distinct shopcode,shopname,shopname as orgshopname,'2' as ShopSeq from Shopparam where shopcode in ('ZZ') 
order by ShopSeq
";
            return ExecuteTable(sql);
        }


        /// <summary>
        /// 是否存在默认的银行
        /// </summary>
        /// <returns></returns>
        public bool ExistCustomerBank()
        {
            if (_existCustomerBank == -1)
            {
                // True once any customer has a bank marked IsDefault = 1; it is not tied to a
                // particular customer.
                if (ExecuteScalar("select id from CustomerBank where isDefault = 1") == null)
                {
                    _existCustomerBank = 0;
                }
                else
                {
                    _existCustomerBank = 1;
                }
            }

            return _existCustomerBank == 1;
        }

        /// <summary>
        /// 加载指定客户代码的所有银行列表
        /// </summary>
        public DataTable LoadCustomerBank(string cusCode)
        {
            return ExecuteTable(string.Format("select Id, BankName, BankAccount, BankAddress, Person, BankType, IsDefault from CustomerBank where CusCode = '{0}' order by OrderId", EscapeSql(cusCode)));
        }

        /// <summary>
        /// 根据标识加载银行
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable LoadCustomerBank(int id)
        {
            // The id is an int, so it is formatted without quotes and needs no escaping.
            return ExecuteTable(string.Format("select Id, CusCode, BankName, BankAccount, BankAddress, Person, BankType, IsDefault from CustomerBank where Id = {0}", id.ToString()));

        }

        /// <summary>
        /// 存在的银行名称
        /// </summary>
        /// <returns></returns>
        public List<string> LoadCustomerBankNameList()
        {
            DataTable dtbank = ExecuteTable("SELECT DISTINCT BankName FROM CustomerBank");
            List<string> listBank = new List<string>();
            foreach (DataRow dr in dtbank.Rows)
            {
                // Takes the first column of each distinct row; a DBNull name becomes an empty
                // string.
                listBank.Add(dr[0].ToString());
            }

            return listBank;
        }

        /// <summary>
        /// 添加客户银行
        /// </summary>
        /// <returns>添加成功后的主键</returns>
        public int AddCustomerBank(string cusCode, string bankName, string bankAccount, string bankAddress, string person, string bankType, bool isDefault)
        {
            int keyId = 0;
            this.BeginTran();
            try
            {
                // The RETURNING clause hands back the sequence-generated Id, which
                // TypeConvert.ToInt turns into the result.
                keyId = TypeConvert.ToInt(ExecuteScalar(string.Format("INSERT INTO CustomerBank (Id, CusCode, BankName, BankAccount, BankAddress, Person, BankType, IsDefault) VALUES(Seq_CustomerBank_Id.Nextval, '{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}') returning id into ?", EscapeSql(cusCode), EscapeSql(bankName), EscapeSql(bankAccount), EscapeSql(bankAddress), EscapeSql(person), EscapeSql(bankType), isDefault ? "1" : "0")));

                // Other banks of this customer are cleared only when the new one is the default
                // and a positive id came back; this happens before CommitTran, so it commits or
                // rolls back together with the insert.
                if (isDefault && keyId > 0)
                {
                    this.UpdateDefaultCustomerBank(cusCode, keyId);
                }

                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                // After rollback the original exception is rethrown, so callers never get a key
                // for a failed insert.
                throw;
            }

            return keyId;
        }

        /// <summary>
        /// 修改客户银行
        /// </summary>
        /// <param name="originId">修改时需要的银行原始Id</param> 
        public void ModifyCustomerBank(int originId, string cusCode, string bankName, string bankAccount, string bankAddress, string person, string bankType, bool isDefault)
        {
            this.BeginTran();
            try
            {
                // CusCode is rewritten too, so UpdateDefaultCustomerBank below clears defaults
                // under the new code, not the old one.
                ExecuteNonQuery(string.Format("UPDATE CustomerBank SET CusCode = '{0}', BankName = '{1}', BankAccount = '{2}', BankAddress = '{3}', Person = '{4}', BankType = '{5}', IsDefault = '{6}' WHERE Id = " + originId.ToString(), EscapeSql(cusCode), EscapeSql(bankName), EscapeSql(bankAccount), EscapeSql(bankAddress), EscapeSql(person), EscapeSql(bankType), isDefault ? "1" : "0"));

                // Passing isDefault false only unsets this row; no other bank is promoted to
                // default.
                if (isDefault)
                {
                    this.UpdateDefaultCustomerBank(cusCode, originId);
                }

                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 删除客户银行
        /// </summary>
        public void DeleteCustomerBank(int id)
        {
            ExecuteNonQuery("DELETE FROM CustomerBank WHERE Id = " + id.ToString());
        }

        /// <summary>
        /// 删除该客户的所有银行
        /// </summary>
        public void DeleteCustomerBank(string cusCode)
        {
            ExecuteNonQuery(string.Format("DELETE FROM CustomerBank WHERE CusCode = '{0}'", EscapeSql(cusCode)));
        }

        /// <summary>
        /// 首先将该客户的所有银行isdefault置为0,然后将指定客户的默认银行置为1
        /// </summary>
        /// <param name="cusCode"></param>
        /// <param name="defaultBankId"></param>
        public void UpdateDefaultCustomerBank(string cusCode, int defaultBankId)
        {
            // The order matters: clearing first and then setting the chosen row leaves exactly
            // that bank as default among this customer's banks; the reverse order would clear the
            // row just set.
            ExecuteNonQuery(string.Format("UPDATE CustomerBank SET IsDefault = 0 WHERE IsDefault = 1 AND CusCode = '{0}'", EscapeSql(cusCode))); //将该客户原先的默认银行置为0
            ExecuteNonQuery("UPDATE CustomerBank SET IsDefault = 1 WHERE Id = " + defaultBankId.ToString()); //将当前该客户默认银行置位1
        }

        /// <summary>
        /// 加载自定义项的值(3组)
        /// </summary>
        /// <returns></returns>
        public DataTable LoadUserDefineItems()
        {
            return ExecuteTable("SELECT DISTINCT UserDefine1,UserDefine2,UserDefine3 FROM Customer");
        }

        /// <summary>
        /// 加载客户级别
        /// </summary>
        /// <returns></returns>
        public DataTable LoadPriceClass()
        {
            return ExecuteTable("select distinct PriceClass from customer");
        }

        /// <summary>
        /// 加载外币名称
        /// </summary>
        /// <returns></returns>
        public DataTable LoadForeignCurrency()
        {
            return ExecuteTable("select distinct ForeignCurrency from customer");
        }

        /// <summary>
        /// 获取默认的客户分类，即'A'
        /// </summary>
        /// <returns></returns>
        public string GetDefaultCustomerClass()
        {
            // Returns the cuscode of one customerclass row whose parentcode is 'A' and direction
            // is 1; rownum <= 1 limits the result to one row.
            return TypeConvert.ToString(ExecuteScalar("select cuscode from customerclass where parentcode='A' and direction = 1 and rownum <= 1"));
        }
    }
}
