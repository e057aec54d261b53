/*
 * Reads and writes flow design tables by building SQL text and passing it to the BaseData helpers.
 * LoadFlowTables loads the rows of one flow, or of all flows, into six public DataTables: the flow
 * itself, its positions, audit persons, notify persons and the two constraint tables. The caller
 * edits those tables, and UpdateFlowTables writes their changes back in one transaction, so
 * LoadFlowTables must run first. The other methods read or change flow object scope rows, order
 * objects, entity classes and templates directly. String values go into SQL literals through
 * SqlQuote, and integer ids are appended as numbers.
 */
using System;
using System.Data;
using TALVITOR.DAL.User;
using System.Text;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using System.Runtime.CompilerServices;

namespace TALVITOR.DAL.EA
{
    /// <summary>
    /// The loaded tables and the user and role caches are instance state, so the tables saved by
    /// UpdateFlowTables are the ones this same instance loaded.
    /// </summary>
    public class EAFlowDesigner : BaseData
    {
        #region Designer
        /// <summary>
        /// Holds the CL_EA_Flow rows loaded by LoadFlowTables. Together with the position, audit
        /// person, notify person and both constraint tables below, it forms the set that
        /// UpdateFlowTables saves.
        /// </summary>
        public DataTable tbl_Flow;
        public DataTable tbl_FlowObjectScope;
        public DataTable tbl_Position;
        public DataTable tbl_AuditPerson;
        public DataTable tbl_NotifyPerson;
        public DataTable tbl_PositionConstraint;
        public DataTable tbl_AuditPersonConstraint;
        /// <summary>
        /// Role and user lists that GetUserName caches on first use. Nothing in this class reloads
        /// them, so later changes to users or roles are not seen by this instance.
        /// </summary>
        private DataTable tblUser;
        private DataTable tblRole;

        /// <summary>
        /// Doubles each single quote so the value can sit between quotes in a SQL literal; for
        /// example it's becomes it''s. A null value is returned as null.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        //if constraint template's EAPCType is empty load all template
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadConstraintTemplate(string EAPCType)
        {
            // EAPCType must not be null, because its Length is read. An empty string drops the
            // WHERE clause and returns every template, ordered by EAPCID.
            return ExecuteTable("SELECT CL_EA_PC_Template.EAPCID,"
                + " CL_EA_PC_Template.EAPCCode,"
                + " CL_EA_PC_Template.EAPCName"
                + " FROM CL_EA_PC_Template"
                + (EAPCType.Length == 0 ? "" : " WHERE CL_EA_PC_Template.EAPCType = '" + SqlQuote(EAPCType) + "'")
                + " ORDER BY EAPCID");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadOrderObject()
        {
            // Lists the id and value of every order object, with no filter and no ordering.
            return ExecuteTable("SELECT CL_EA_Order_Object.EAOID,"
                + " CL_EA_Order_Object.EAOValue "
                + " FROM CL_EA_Order_Object ");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadFlowObjectScope()
        {
            // Inner join on EAFOID = EAOID, so scope rows whose object id has no order object row
            // are left out.
            return ExecuteTable("SELECT CL_EA_Order_Object.EAOID,"
                + " CL_EA_Flow_Object_Scope.EAFID,"
                + " CL_EA_Flow_Object_Scope.EAFOSEntityClassCode,"
                + " CL_EA_Flow_Object_Scope.EAFOSEntityID,"
                + " CL_EA_Flow_Object_Scope.EAFOSEntityValue,"
                + " CL_EA_Flow_Object_Scope.EAFOSEntityStatus"
                + " FROM CL_EA_Flow_Object_Scope,CL_EA_Order_Object"
                + " WHERE CL_EA_Flow_Object_Scope.EAFOID = CL_EA_Order_Object.EAOID");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadFlows()
        {
            // Summary list of all flows ordered by EAFID, including the EAFOneState column that
            // SetFlowStatus writes.
            return ExecuteTable("SELECT CL_EA_Flow.EAFID,"
                + " CL_EA_Flow.EAFCode,"
                + " CL_EA_Flow.EAFName,"
                + " CL_EA_Flow.EAFOneState "
                + " FROM CL_EA_Flow ORDER BY CL_EA_Flow.EAFID");
        }

       /// <summary>
       /// if EAFID > 0 load respect Flow and set this flow's tables
       /// otherwise load all rows when the tables are not loaded yet, else clear the tables
       /// </summary>
       /// <param name="EAFID"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadFlowTables(int EAFID)
        {
            // Set only when this call's Open reports true, so the finally block closes the
            // connection only in that case.
            bool opened = false;
            if (EAFID > 0)
            {
                opened = Connect.Open();
                try
                {
                    // Each ExecuteTable call replaces the field with a new table, so any
                    // references the caller kept to the earlier tables no longer match these
                    // fields.
                    tbl_Flow = ExecuteTable("SELECT * FROM CL_EA_Flow WHERE CL_EA_Flow.EAFID = " + EAFID.ToString());
                    tbl_Position = ExecuteTable("SELECT * FROM CL_EA_Position WHERE CL_EA_Position.EAFID = " + EAFID.ToString());
                    tbl_AuditPerson = ExecuteTable("SELECT * FROM CL_EA_Audit_Person WHERE CL_EA_Audit_Person.EAFID = " + EAFID.ToString());
                    tbl_NotifyPerson = ExecuteTable("SELECT * FROM CL_EA_Notify_Person WHERE CL_EA_Notify_Person.EAFID = " + EAFID.ToString());
                    // Constraint rows carry no EAFID of their own. They are selected through their
                    // parent position (EAPID) here and, on the next line, through their parent
                    // audit person (EAUPID) in this flow.
                    tbl_PositionConstraint = ExecuteTable("SELECT CL_EA_Position_Constraint.* FROM CL_EA_Position_Constraint, CL_EA_Position WHERE CL_EA_Position_Constraint.EAPID = CL_EA_Position.EAPID AND CL_EA_Position.EAFID = " + EAFID.ToString());
                    tbl_AuditPersonConstraint = ExecuteTable("SELECT CL_EA_Audit_Person_Constraint.* FROM CL_EA_Audit_Person_Constraint, CL_EA_Audit_Person WHERE CL_EA_Audit_Person_Constraint.EAUPID = CL_EA_Audit_Person.EAUPID AND CL_EA_Audit_Person.EAFID = " + EAFID.ToString());
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (opened)
                        Connect.Close();
                }
            }
            else if (tbl_Flow == null)
            {
                opened = Connect.Open();
                try
                {
                    tbl_Flow = ExecuteTable("SELECT * FROM CL_EA_Flow");
                    tbl_Position = ExecuteTable("SELECT * FROM CL_EA_Position");
                    tbl_AuditPerson = ExecuteTable("SELECT * FROM CL_EA_Audit_Person");
                    tbl_NotifyPerson = ExecuteTable("SELECT * FROM CL_EA_Notify_Person");
                    tbl_PositionConstraint = ExecuteTable("SELECT * FROM CL_EA_Position_Constraint");
                    tbl_AuditPersonConstraint = ExecuteTable("SELECT * FROM CL_EA_Audit_Person_Constraint");
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (opened)
                        Connect.Close();
                }
            }
            else
            {
                // Tables already loaded and EAFID of zero or less: the rows are removed but the
                // columns stay, which leaves empty tables with the same schema to add rows to.
                // DataTable.Clear does not mark rows as deleted, so UpdateFlowTables will not
                // delete these rows from the database.
                tbl_Flow.Clear();
                tbl_Position.Clear();
                tbl_AuditPerson.Clear();
                tbl_NotifyPerson.Clear();
                tbl_PositionConstraint.Clear();
                tbl_AuditPersonConstraint.Clear();
            }
        }

        //if user not found get's empty string "" 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUserName(string userId, bool isRole)
        {
            if (isRole)
            {
                // Roles are loaded once, on the first role lookup. The primary key on crolecode is
                // set because DataRowCollection.Find needs one.
                if (tblRole == null)
                {
                    UserInfo roleInfo = new UserInfo();
                    tblRole = roleInfo.LoadRoles();
                    #region set primary key
                    tblRole.PrimaryKey = new DataColumn[] { tblRole.Columns["crolecode"] };
                    #endregion
                }
                // When isRole is true, userId is matched against crolecode and the result is
                // crolename. No match gives an empty string.
                DataRow roleRow = tblRole.Rows.Find(userId);
                if (roleRow == null)
                    return String.Empty;
                return roleRow["crolename"].ToString();
            }
            else
            {
                // Users are loaded once, on the first user lookup, and keyed on cusercode so that
                // Find below can match userId.
                if (tblUser == null)
                {
                    UserInfo userInfo = new UserInfo();
                    tblUser = userInfo.LoadUsers(true);
                   
                    #region set primary key

                    tblUser.PrimaryKey = new DataColumn[] { tblUser.Columns["cusercode"] };
                                       
                    #endregion
                }
                DataRow userRow = tblUser.Rows.Find(userId);
                if (userRow == null)
                    return String.Empty;
                else
                    return userRow["cusername"].ToString();

            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int NewEAFID()
        {
            // The next id is the current maximum plus one; for example, a highest EAFID of 7 gives
            // 8. A null scalar result gives 1. Nothing is written here; the caller puts the value
            // on a new row.
            object newId = ExecuteScalar("select max(EAFID) from CL_EA_Flow");
            if (newId == null)
                return 1;
            return TypeConvert.ToInt(newId) + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int NewEAPID()
        {
            // Same max-plus-one rule as NewEAFID, over EAPID in CL_EA_Position.
            object newId = ExecuteScalar("select max(EAPID) from CL_EA_Position");
            if (newId == null)
                return 1;
            return TypeConvert.ToInt(newId) + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int NewAuditPersonID()
        {
            // Same max-plus-one rule, over EAUPID in CL_EA_Audit_Person.
            object newId = ExecuteScalar("select max(EAUPID) from CL_EA_Audit_Person");
            if (newId == null)
                return 1;
            return TypeConvert.ToInt(newId) + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int NewNotifyPersonID()
        {
            // Same max-plus-one rule, over EANPID in CL_EA_Notify_Person.
            object newId = ExecuteScalar("select max(EANPID) from CL_EA_Notify_Person");
            if (newId == null)
                return 1;
            return TypeConvert.ToInt(newId) + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateFlowTables()
        {
            // Nothing is saved when LoadFlowTables has not filled the tables yet.
            if (tbl_Flow == null) return;
            // All six tables are written inside one transaction. Any failure rolls back the writes
            // of every table, and the exception is rethrown to the caller.
            BeginTran();
            try
            {
                // GetChanges returns only added, modified and deleted rows, or null when there are
                // none. Tables are written parent first (flow, position, audit person, notify
                // person, then the constraints), so a row that refers to a new parent by EAFID,
                // EAPID or EAUPID is inserted after that parent.
                DataTable tbl_Changed = tbl_Flow.GetChanges();
                if (tbl_Changed != null)
                    if (tbl_Changed.Rows.Count > 0)
                        UpdateDataTableNoDataAdpater(tbl_Changed, "CL_EA_Flow");
                tbl_Changed = tbl_Position.GetChanges();
                if (tbl_Changed != null)
                    if (tbl_Changed.Rows.Count > 0)
                        UpdateDataTableNoDataAdpater(tbl_Changed, "CL_EA_Position");
                tbl_Changed = tbl_AuditPerson.GetChanges();
                if (tbl_Changed != null)
                    if (tbl_Changed.Rows.Count > 0)
                        UpdateDataTableNoDataAdpater(tbl_Changed, "CL_EA_Audit_Person");
                tbl_Changed = tbl_NotifyPerson.GetChanges();
                if (tbl_Changed != null)
                    if (tbl_Changed.Rows.Count > 0)
                        UpdateDataTableNoDataAdpater(tbl_Changed, "CL_EA_Notify_Person");
                tbl_Changed = tbl_PositionConstraint.GetChanges();
                if (tbl_Changed != null)
                    if (tbl_Changed.Rows.Count > 0)
                        UpdateDataTableNoDataAdpater(tbl_Changed, "CL_EA_Position_Constraint");
                tbl_Changed = tbl_AuditPersonConstraint.GetChanges();
                if (tbl_Changed != null)
                    if (tbl_Changed.Rows.Count > 0)
                        UpdateDataTableNoDataAdpater(tbl_Changed, "CL_EA_Audit_Person_Constraint");
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }

        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFlowStatus(int eafID, string status)
        {
            // Writes the status into EAFOneState of the one flow with this id.
            ExecuteNonQuery("UPDATE CL_EA_Flow SET CL_EA_Flow.EAFOneState = '" + SqlQuote(status) + "' WHERE CL_EA_Flow.EAFID = " + eafID.ToString());                    
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteFlow(int EAFID)
        {
            // The seven DELETE statements are sent together as one batch in a single
            // ExecuteNonQuery call.
            StringBuilder sql = new StringBuilder();

            // Constraint rows are matched through a subquery on their parent audit person or
            // position, so they must be deleted before those parents. Once a parent row is gone,
            // the subquery finds no EAFID and those constraint rows would no longer match.
            sql.Append("DELETE FROM CL_EA_Audit_Person_Constraint "
                + " WHERE (SELECT CL_EA_Audit_Person.EAFID FROM CL_EA_Audit_Person "
                + " WHERE CL_EA_Audit_Person.EAUPID = CL_EA_Audit_Person_Constraint.EAUPID) = " + EAFID.ToString());
            sql.Append(" DELETE FROM CL_EA_Position_Constraint "
                + " WHERE (SELECT CL_EA_Position.EAFID FROM CL_EA_Position "
                + " WHERE CL_EA_Position.EAPID = CL_EA_Position_Constraint.EAPID) = " + EAFID.ToString());
            sql.Append(" DELETE FROM CL_EA_Notify_Person "
                + " WHERE CL_EA_Notify_Person.EAFID = " + EAFID.ToString());
            sql.Append(" DELETE FROM CL_EA_Audit_Person "
                + " WHERE CL_EA_Audit_Person.EAFID = " + EAFID.ToString());
            sql.Append(" DELETE FROM CL_EA_Position "
                + " WHERE CL_EA_Position.EAFID = " + EAFID.ToString());
            // Scope rows of the flow are deleted too, so this method removes the flow even when
            // FlowIsUsed would return true for it.
            sql.Append(" DELETE FROM CL_EA_Flow_Object_Scope "
                + " WHERE CL_EA_Flow_Object_Scope.EAFID = " + EAFID.ToString());
            // The flow row goes last, after every table that carries its EAFID.
            sql.Append(" DELETE FROM CL_EA_Flow "
                + " WHERE CL_EA_Flow.EAFID = " + EAFID.ToString());

            ExecuteNonQuery(sql.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FlowIsUsed(int EAFID)
        {
            // ExecuteScalar yields a value from the first matching row, so a non-null result means
            // at least one scope row names this flow.
            return (null != ExecuteScalar("SELECT * FROM CL_EA_Flow_Object_Scope WHERE CL_EA_Flow_Object_Scope.EAFID = " + EAFID.ToString()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadEntityClass()
        {
            return ExecuteTable("SELECT CL_EA_Entity_Class.ECCode,"
                + " CL_EA_Entity_Class.ECName,"
                + " CL_EA_Entity_Class.ECAlias,"
                + " CL_EA_Entity_Class.ECTable "
                + " FROM CL_EA_Entity_Class");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetObjectType(string eaoID)
        {
            return TypeConvert.ToString(ExecuteScalar("SELECT CL_EA_Order_Object.EAOType FROM CL_EA_Order_Object WHERE CL_EA_Order_Object.EAOID = '" + SqlQuote(eaoID) + "'"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadObjectList(string eaoType)
        {
            // eaoType must not be null. An empty string lists every order object, ordered by
            // EAFID.
            return ExecuteTable("SELECT CL_EA_Order_Object.EAFID,"
                + " CL_EA_Order_Object.EAOID,"
                + " CL_EA_Order_Object.EAOValue,"
                + " CL_EA_Order_Object.EAOType "
                + " FROM CL_EA_Order_Object "
                + (eaoType.Length == 0 ? "" : " WHERE CL_EA_Order_Object.EAOType = '" + SqlQuote(eaoType) + "'")
                + " ORDER BY EAFID");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadFlowObjectScope(string eaoID)
        {
            // Same join as the parameterless overload, limited to one order object id.
            return ExecuteTable("SELECT CL_EA_Order_Object.EAOID,"
                + " CL_EA_Flow_Object_Scope.EAFID,"
                + " CL_EA_Flow_Object_Scope.EAFOSEntityClassCode,"
                + " CL_EA_Flow_Object_Scope.EAFOSEntityID,"
                + " CL_EA_Flow_Object_Scope.EAFOSEntityValue,"
                + " CL_EA_Flow_Object_Scope.EAFOSEntityStatus"
                + " FROM CL_EA_Flow_Object_Scope,CL_EA_Order_Object"
                + " WHERE CL_EA_Flow_Object_Scope.EAFOID = CL_EA_Order_Object.EAOID"
                + " AND CL_EA_Order_Object.EAOID = '" + SqlQuote(eaoID) + "'");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadFlowObjectScope(string eaoID, string ecCode)
        {
            // Returns raw scope rows with no join, filtered by object id and entity class code.
            return ExecuteTable("SELECT * FROM CL_EA_Flow_Object_Scope WHERE CL_EA_Flow_Object_Scope.EAFOID = '" + SqlQuote(eaoID) + "' AND CL_EA_Flow_Object_Scope.EAFOSEntityClassCode = '" + SqlQuote(ecCode) + "'");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetECName(string ecCode)
        {
            return TypeConvert.ToString(ExecuteScalar("SELECT CL_EA_Entity_Class.ECName FROM CL_EA_Entity_Class WHERE CL_EA_Entity_Class.ECCode = '" + SqlQuote(ecCode) + "'"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadFlowObjectScope(string eaoID, int eafID)
        {
            // The entity class code is read from one matching scope row and then used to build the
            // join for all rows of this object and flow.
            string EAFOSEntityClassCode = TypeConvert.ToString(ExecuteScalar("SELECT CL_EA_Flow_Object_Scope.EAFOSEntityClassCode FROM CL_EA_Flow_Object_Scope WHERE CL_EA_Flow_Object_Scope.EAFOID = '" + SqlQuote(eaoID) + "' AND CL_EA_Flow_Object_Scope.EAFID = " + eafID.ToString()));
            string EntityKey = String.Empty;
            string EntityName = String.Empty;
            string EntityTable = String.Empty;
            // Picks the table that holds a display name for EAFOSEntityID. Class User maps to
            // CL_Sys_User. Class CL_EA_Order_Object maps by the object's EAOType; for example,
            // type Role joins CL_Sys_Role on RoleId and returns RoleName as EntityName. Any other
            // class code leaves EntityKey empty.
            switch (EAFOSEntityClassCode)
            {
                case "User":
                    EntityKey = "CL_Sys_User.UserId";
                    EntityName = "CL_Sys_User.UserName";
                    EntityTable = "CL_Sys_User";
                    break;
                case "CL_EA_Order_Object":
                    switch (GetObjectType(eaoID))
                    {
                        case "Role":
                            EntityKey = "CL_Sys_Role.RoleId";
                            EntityName = "CL_Sys_Role.RoleName";
                            EntityTable = "CL_Sys_Role";
                            break;
                        case "User":
                            EntityKey = "CL_Sys_User.UserId";
                            EntityName = "CL_Sys_User.UserName";
                            EntityTable = "CL_Sys_User";
                            break;
                        default:
                            EntityKey = "CL_EA_Order_Object.EAOID";
                            EntityName = "CL_EA_Order_Object.EAOValue";
                            EntityTable = "CL_EA_Order_Object";
                            break;
                    }
                    break;
            }

            // No known class: the scope rows are returned without an EntityName column.
            if (EntityKey.Length == 0)
                return ExecuteTable("SELECT * FROM CL_EA_Flow_Object_Scope WHERE CL_EA_Flow_Object_Scope.EAFOID = '" + SqlQuote(eaoID) + "' AND CL_EA_Flow_Object_Scope.EAFID = " + eafID.ToString());

            // LEFT JOIN keeps scope rows whose EAFOSEntityID has no match in the lookup table;
            // their EntityName is null.
            return ExecuteTable("SELECT CL_EA_Flow_Object_Scope.*, "
                + EntityName
                + " AS EntityName FROM CL_EA_Flow_Object_Scope LEFT JOIN "
                + EntityTable
                + " ON CL_EA_Flow_Object_Scope.EAFOSEntityID = "
                + EntityKey
                + " WHERE CL_EA_Flow_Object_Scope.EAFOID = '" + SqlQuote(eaoID)
                + "' AND CL_EA_Flow_Object_Scope.EAFID = " + eafID.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadFlowObjectScope(int scopeID)
        {
            // The row is read first to get its class code and EAFOID. An unknown scope id returns
            // null, not an empty table.
            DataTable dt = ExecuteTable("SELECT * FROM CL_EA_Flow_Object_Scope WHERE CL_EA_Flow_Object_Scope.EAFOSID = " + scopeID.ToString());
            if (dt.Rows.Count == 0)
                return null;
            string EAFOSEntityClassCode = TypeConvert.ToString(dt.Rows[0]["EAFOSEntityClassCode"]);
            string EntityKey = String.Empty;
            string EntityName = String.Empty;
            string EntityTable = String.Empty;
            switch (EAFOSEntityClassCode)
            {
                case "User":
                    EntityKey = "CL_Sys_User.UserId";
                    EntityName = "CL_Sys_User.UserName";
                    EntityTable = "CL_Sys_User";
                    break;
                case "CL_EA_Order_Object":
                    // Here the object type comes from this row's EAFOID instead of a caller
                    // argument.
                    switch (GetObjectType(TypeConvert.ToString(dt.Rows[0]["EAFOID"])))
                    {
                        case "Role":
                            EntityKey = "CL_Sys_Role.RoleId";
                            EntityName = "CL_Sys_Role.RoleName";
                            EntityTable = "CL_Sys_Role";
                            break;
                        case "User":
                            EntityKey = "CL_Sys_User.UserId";
                            EntityName = "CL_Sys_User.UserName";
                            EntityTable = "CL_Sys_User";
                            break;
                        default:
                            EntityKey = "CL_EA_Order_Object.EAOID";
                            EntityName = "CL_EA_Order_Object.EAOValue";
                            EntityTable = "CL_EA_Order_Object";
                            break;
                    }
                    break;
            }

            // Unknown class: the table from the first query is returned as it is, with no
            // EntityName column and no second query.
            if (EntityKey.Length == 0)
                return dt;

            return ExecuteTable("SELECT CL_EA_Flow_Object_Scope.*, "
                + EntityName
                + " AS EntityName FROM CL_EA_Flow_Object_Scope LEFT JOIN "
                + EntityTable
                + " ON CL_EA_Flow_Object_Scope.EAFOSEntityID = "
                + EntityKey
                + " WHERE CL_EA_Flow_Object_Scope.EAFOSID = " + scopeID.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteFlowObjectScope(int scopeID)
        {
            ExecuteNonQuery("DELETE FROM CL_EA_Flow_Object_Scope WHERE CL_EA_Flow_Object_Scope.EAFOSID = " + scopeID.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteFlowObjectScope(string eaoID, int eafID)
        {
            // Removes every scope row of this object within this one flow.
            ExecuteNonQuery("DELETE FROM CL_EA_Flow_Object_Scope WHERE CL_EA_Flow_Object_Scope.EAFOID = '" + SqlQuote(eaoID) + "' AND CL_EA_Flow_Object_Scope.EAFID = " + eafID.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetObjectControlFlag(string eaoID, bool bControl)
        {
            // The boolean is stored in EAOFlag as 1 or 0.
            ExecuteNonQuery("UPDATE CL_EA_Order_Object SET CL_EA_Order_Object.EAOFlag = " + (bControl ? "1" : "0") + " WHERE CL_EA_Order_Object.EAOID = '" + SqlQuote(eaoID) + "'");
        }

    }

}
