/*
 * Edits one source table of a query definition in a WinForms user control: either the main table,
 * or one join row of `_dalQuery.TblSourceTable` that links a joined table to an earlier table.
 * Call `Init` first, then `CreateSourceTableList`, which fills a local list of every table in the
 * query. Then call `LoadItem` to show an existing table or `AddItem` to start a new join.
 * `SaveItem` and `DeleteItem` write back to the query tables and keep the local list in step.
 * `_status` picks the layout: 0 for the main table when it has no joins, 1 for the main table of
 * the joins, 2 for a joined table. Edits raise `BeginEdit` once, and saves or deletes raise
 * `UpdatedItem`.
 */
using System;
using System.Data;
using System.Text;
using System.ComponentModel;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Windows.Forms;
using TALVITOR.DAL.Designer;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;
using DevExpress.XtraEditors.Repository;

namespace TALVITOR.Win.Query
{
    public partial class QueryTableEdit : XtraUserControl
    {
        /// <summary>
        /// Query definition being edited; `TblMain` row 0, `TblSourceTable` and `TblItem` are all
        /// read and written through it.
        /// </summary>
        TALVITOR.DAL.Designer.Query _dalQuery;
        /// <summary>
        /// Join row currently shown (status 1 or 2); null after `AddItem` until `SaveItem` creates
        /// the row.
        /// </summary>
        DataRow _rowItem;
        /// <summary>
        /// True between `AddItem` and a successful `SaveItem`; it makes `SaveItem` add a row
        /// instead of editing `_rowItem`, and suppresses `BeginEdit`.
        /// </summary>
        bool _isNewItem = false;
        /// <summary>
        /// Set while controls are filled from data so that the `TextChange` handlers do not mark
        /// the item as changed.
        /// </summary>
        bool _isloading = false;
        /// <summary>
        /// `irelationindex` of the join row being edited; -1 when the main table or the primary
        /// side of a join is shown.
        /// </summary>
        int _curRelationIndex = -1;
        /// <summary>
        /// 0 = main table with no joins, 1 = primary table of the joins, 2 = a joined table; drives
        /// `SetFormControlStatus`, validation and the save path.
        /// </summary>
        int _status = 2;
        /// <summary>
        /// Set by the first user edit after a load; cleared by `LoadItem` (status 2), `AddItem` and
        /// `SaveItem`.
        /// </summary>
        bool _ischange = false;
        /// <summary>
        /// Kept index-aligned with `cprimarytbl.Items`: entry i is "name,alias" for combo item i,
        /// and is split back on the comma to recover the chosen table.
        /// </summary>
        List<string> lstSourceTable;

        private CLButtonEdit cprimarytbl;
        private CLButtonEdit csubtbl;
        private CLButtonEdit csubtblalias;
        private CLButtonEdit cprimarytblalias;
        private CLGroupBox clGroupBox1;
        private CLGroupBox clGroupBox2;
        private CLLabel lblInnerjion;
        private CLCheckBox chkIncludeSub;
        private CLCheckBox chkIncludePrimary;
        private CLGroupBox clGroupBox3;
        private CLButtonEdit csubfld2;
        private CLButtonEdit csubfld1;
        private CLButtonEdit csubfld0;
        private CLButtonEdit cprimaryfld2;
        private CLButtonEdit cprimaryfld1;
        private CLButtonEdit cprimaryfld0;
        private CLLabel clLabel3;
        private CLLabel clLabel1;
        private CLCheckBox bmustsel;
        private CLButtonEdit crelationfilter;

        /// <summary>
        /// True once the user has edited the form since the last load, add or save.
        /// </summary>
        public bool HasChangeItem
        {
            get { return _ischange; }
        }

        public QueryTableEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before `CreateSourceTableList`, `LoadItem` or `AddItem`, which all read
        /// `_dalQuery` and `lstSourceTable`.
        /// </summary>
        public void Init(TALVITOR.DAL.Designer.Query dalQuery)
        {
            _isloading = true;
            _dalQuery = dalQuery;
            lstSourceTable = new List<string>();
            _isloading = false;
        }

        /// <summary>
        /// Local list of the query's tables, with display name, alias, name and `irelationindex`;
        /// the main table is stored with index -1 and each joined table with its join row's index.
        /// </summary>
        private DataTable _tblSourceTableList;
        public DataTable tblSourceTableList
        {
            get { return _tblSourceTableList; }
        }

        /// <summary>
        /// The columns are created only on the first call; rows are appended each time, so the list
        /// is built from `TblSourceTable` and must exist before `LoadItem` or `AddItem`.
        /// </summary>
        public void CreateSourceTableList()
        {
            if ( _tblSourceTableList == null )
            {
                _tblSourceTableList = new DataTable();
                _tblSourceTableList.BeginInit();
                _tblSourceTableList.Columns.Add( "ctblnamecn", typeof( string ) );
                _tblSourceTableList.Columns.Add( "ctblalias", typeof( string ) );
                _tblSourceTableList.Columns.Add( "ctblname", typeof( string ) );
                _tblSourceTableList.Columns.Add( "irelationindex", typeof( short ) );
                _tblSourceTableList.EndInit();
            }
            // Sorting by `irelationindex` puts the lowest-numbered join first; its primary table
            // is taken as the main table of the joins.
            DataRow[] drTemp = _dalQuery.TblSourceTable.Select( "", "irelationindex" );
            if ( drTemp.Length == 0 )
            {
                // With no joins, only the main table from `TblMain` is listed, with an empty
                // alias.
                InsertSourceTableListItem( TypeConvert.ToString( _dalQuery.TblMain.Rows[ 0 ][ "cprimarytable" ] ), string.Empty, -1 );
                return;
            }
            // The main table gets index -1, so `irelationindex<N` filters in `InitRefSourceTable`
            // always include it.
            InsertSourceTableListItem( TypeConvert.ToString( drTemp[ 0 ][ "cprimarytbl" ] ), TypeConvert.ToString( drTemp[ 0 ][ "cprimarytblalias" ] ), -1 );
            foreach ( DataRow row in drTemp )
            {
                InsertSourceTableListItem( TypeConvert.ToString( row[ "csubtbl" ] ), TypeConvert.ToString( row[ "csubtblalias" ] ), TypeConvert.ToInt( row[ "irelationindex" ] ) );
            }
        }

        /// <summary>
        /// Appends one list row; the display name comes from `_dalQuery.GetTableNameCN`.
        /// </summary>
        void InsertSourceTableListItem( string tblName, string tblAlias, int relationIndex )
        {
            _tblSourceTableList.Rows.Add( new object[]{ _dalQuery.GetTableNameCN(tblName),tblAlias,
                            tblName,relationIndex} );
        }

        /// <summary>
        /// Updates the list row with this index; the display name is looked up again only when the
        /// table name changes. Does nothing if no row has the index.
        /// </summary>
        void ModifySourceTableListItem( int relationIndex, string tblName, string tblAlias )
        {
            DataRow[] drTemp = _tblSourceTableList.Select( "irelationindex=" + relationIndex.ToString(), string.Empty );
            if ( drTemp.Length == 0 )
                return;
            if ( TypeConvert.ToString( drTemp[ 0 ][ "ctblalias" ] ) != tblAlias )
                drTemp[ 0 ][ "ctblalias" ] = tblAlias;
            if ( TypeConvert.ToString( drTemp[ 0 ][ "ctblname" ] ) != tblName )
            {
                drTemp[ 0 ][ "ctblname" ] = tblName;
                drTemp[ 0 ][ "ctblnamecn" ] = _dalQuery.GetTableNameCN( tblName );
            }
        }

        /// <summary>
        /// Marks the first list row with this index as deleted; does nothing when there is none.
        /// </summary>
        void DeleteySourceTableListItem( int relationIndex )
        {
            DataRow[] drTemp = _tblSourceTableList.Select( "irelationindex=" + relationIndex.ToString(), string.Empty );
            if ( drTemp.Length == 0 )
                return;
            drTemp[ 0 ].Delete();
        }


        /// <summary>
        /// Fills the primary-table combo with the tables that may sit on the left of a join. A
        /// negative `maxRelationIndex` lists every table; otherwise only tables with a lower index
        /// are listed, so a join can refer only to tables joined before it.
        /// </summary>
        void InitRefSourceTable( int maxRelationIndex, string tableName, string aliasName )
        {
            cprimarytbl.Items.Clear();
            lstSourceTable.Clear();
            // `CurrentRows` leaves out list rows already marked deleted.
            DataRow[] drTemp = _tblSourceTableList.Select( ( maxRelationIndex >= 0 ? "irelationindex<" + maxRelationIndex.ToString() : string.Empty ), "irelationindex", DataViewRowState.CurrentRows );
            foreach ( var dr in drTemp )
            {
                AddRefSourceTableItem( TypeConvert.ToString( dr[ "ctblname" ] ), TypeConvert.ToString( dr[ "ctblalias" ] ) );
                // Selects the entry matching both name and alias, so a table used twice under
                // different aliases is told apart.
                if ( tableName.Length > 0 && TypeConvert.ToString( dr[ "ctblname" ] ) == tableName && aliasName == TypeConvert.ToString( dr[ "ctblalias" ] ) )
                {
                    cprimarytbl.SelectedIndex = cprimarytbl.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Skips a table and alias pair that is already listed. Example: "orders" with alias "o" is
        /// stored as "orders,o", and with no alias as "orders,".
        /// </summary>
        void AddRefSourceTableItem( string tableName, string aliasName )
        {
            if ( lstSourceTable.Contains( tableName + "," + aliasName ) )
                return;
            cprimarytbl.Items.Add( _dalQuery.GetTableNameCN( tableName, aliasName ) );
            lstSourceTable.Add( tableName + "," + aliasName );
        }

        /// <summary>
        /// Shows the table named by `tblName` or `tblAliasName` (the alias is searched when given,
        /// otherwise the name). Throws when the table is found neither as a joined table nor as a
        /// primary table.
        /// </summary>
        public void LoadItem( string tblName, string tblAliasName )
        {
            _isloading = true;
            DataTable tblData = _dalQuery.TblSourceTable;
            int iRows = _tblSourceTableList.Select().Length;
            // A list of one row (only the main table) means there are no joins, so status 0 shows
            // the main table from `TblMain` and nothing else is loaded.
            if ( iRows <= 1 )
            {
                _status = 0;
                SetFormControlStatus( 0 );
                cprimarytbl.KeyValue = TypeConvert.ToString( _dalQuery.TblMain.Rows[ 0 ][ "cprimarytable" ] );
                cprimarytbl.Text = _dalQuery.GetTableNameCN( cprimarytbl.KeyValue );
                _curRelationIndex = -1;
                _isloading = false;
                _isNewItem = false;
                return;
            }

            DataRow[] drTemp = null;
            _status = 2;
            // First looks for the table as the joined side of a join row, which gives status 2.
            if ( tblAliasName.Length > 0 )
            {
                drTemp = tblData.Select( "csubtblalias='" + tblAliasName + "'", string.Empty, DataViewRowState.CurrentRows );
            }
            else
            {
                drTemp = tblData.Select( "csubtbl='" + tblName + "'", string.Empty, DataViewRowState.CurrentRows );
            }
            // Falls back to a row where the table is the primary side; the lowest index is used,
            // and status 1 shows only that table and its alias.
            if ( drTemp == null || drTemp.Length == 0 )
            {
                if ( tblAliasName.Length > 0 )
                {
                    drTemp = tblData.Select( "cprimarytblalias='" + tblAliasName + "'", "irelationindex", DataViewRowState.CurrentRows );
                }
                else
                {
                    drTemp = tblData.Select( "cprimarytbl='" + tblName + "'", "irelationindex", DataViewRowState.CurrentRows );
                }
                if ( drTemp == null || drTemp.Length == 0 )
                    throw new Exception( "错误的来源表！" );
                _status = 1;
            }
            SetFormControlStatus( _status );
            _rowItem = drTemp[ 0 ];
            if ( _status == 1 )
            {
                cprimarytbl.KeyValue = TypeConvert.ToString( _rowItem[ "cprimarytbl" ] );
                cprimarytbl.Text = _dalQuery.GetTableNameCN( cprimarytbl.KeyValue );
                cprimarytblalias.Text = TypeConvert.ToString( _rowItem[ "cprimarytblalias" ] );
                _curRelationIndex = -1;
                _isloading = false;
                _isNewItem = false;
                return;
            }
            // The row's own index limits the combo to earlier tables, and its stored primary table
            // and alias are preselected.
            _curRelationIndex = TypeConvert.ToInt( _rowItem[ "irelationindex" ] );
            string primaryTbl = TypeConvert.ToString( _rowItem[ "cprimarytbl" ] );
            string primaryTblalias = TypeConvert.ToString( _rowItem[ "cprimarytblalias" ] );
            InitRefSourceTable( _curRelationIndex, primaryTbl, primaryTblalias );
            csubtbl.KeyValue = TypeConvert.ToString( _rowItem[ "csubtbl" ] );
            csubtbl.Text = _dalQuery.GetTableNameCN( csubtbl.KeyValue );
            csubtblalias.Text = TypeConvert.ToString( _rowItem[ "csubtblalias" ] );
            // Turns the stored join keyword into the two checkboxes; `GetInnerJoinString` does the
            // reverse. Unknown or empty text shows as an inner join.
            switch ( TypeConvert.ToString( _rowItem[ "cjointype" ] ).ToLower() )
            {
                case "inner join":
                    chkIncludePrimary.Checked = false;
                    chkIncludeSub.Checked = false;
                    break;
                case "left join":
                    chkIncludePrimary.Checked = true;
                    chkIncludeSub.Checked = false;
                    break;
                case "right join":
                    chkIncludePrimary.Checked = false;
                    chkIncludeSub.Checked = true;
                    break;
                case "outer join":
                    chkIncludePrimary.Checked = true;
                    chkIncludeSub.Checked = true;
                    break;
                default:
                    chkIncludePrimary.Checked = false;
                    chkIncludeSub.Checked = false;
                    break;
            }
            cprimaryfld0.Text = TypeConvert.ToString( _rowItem[ "cprimaryfld0" ] );
            cprimaryfld1.Text = TypeConvert.ToString( _rowItem[ "cprimaryfld1" ] );
            cprimaryfld2.Text = TypeConvert.ToString( _rowItem[ "cprimaryfld2" ] );
            csubfld0.Text = TypeConvert.ToString( _rowItem[ "csubfld0" ] );
            csubfld1.Text = TypeConvert.ToString( _rowItem[ "csubfld1" ] );
            csubfld2.Text = TypeConvert.ToString( _rowItem[ "csubfld2" ] );
            crelationfilter.Text = TypeConvert.ToString( _rowItem[ "crelationfilter" ] );
            bmustsel.Checked = TypeConvert.ToBool( _rowItem[ "bmustsel" ] );
            // Rebuilds the join preview from the filled controls; `_isloading` is still true, so
            // the handlers fired by the assignments above were ignored.
            CreateTblJoinSql();
            _ischange = false;
            _isloading = false;
            _isNewItem = false;
        }

        /// <summary>
        /// Clears the join part of the form for a new joined table; every listed table may be the
        /// primary side and the first is preselected. `SaveItem` then creates the row because
        /// `_isNewItem` is set.
        /// </summary>
        public void AddItem()
        {
            _isloading = true;
            _rowItem = null;
            _status = 2;
            SetFormControlStatus( _status );
            InitRefSourceTable( -1, string.Empty, string.Empty );
            if ( cprimarytbl.Items.Count > 0 )
                cprimarytbl.SelectedIndex = 0;
            chkIncludePrimary.Checked = false;
            chkIncludeSub.Checked = false;
            cprimaryfld0.Text = "";
            cprimaryfld1.Text = "";
            cprimaryfld2.Text = "";
            csubfld0.Text = "";
            csubfld1.Text = "";
            csubfld2.Text = "";
            bmustsel.Checked = false;
            crelationfilter.Text = string.Empty;
            _ischange = false;
            _isNewItem = true;
            _isloading = false;
        }

        /// <summary>
        /// New join rows are numbered from 101 upward. Example: when the highest index is 57 the
        /// result is 101; when it is 103 the result is 104.
        /// </summary>
        int GetNewItemIndex()
        {
            int iMaxNum = TypeConvert.ToInt( _dalQuery.TblSourceTable.Compute( "max(irelationindex)", "" ) );
            if ( iMaxNum <= 100 )
                return 101;
            else
                return ++iMaxNum;
        }

        /// <summary>
        /// Deletes the join row being shown, together with the `TblItem` rows whose `ctblcode`
        /// names its alias, or its table name when it has no alias. The user must confirm first.
        /// </summary>
        public void DeleteItem()
        {
            int iRows = _tblSourceTableList.Select().Length;
            // With the main or primary table shown, this always throws; only the message differs,
            // depending on whether more than one joined table exists.
            if ( _curRelationIndex == -1 )
            {
                if ( iRows > 2 )
                {
                    throw new Exception( "必须先删除关联子表！" );
                }
                else
                {
                    if ( iRows <= 2 )
                        throw new Exception( "关键表不允许删除！" );
                }
            }
            else
            {
                // Guards against `_curRelationIndex` and `_rowItem` drifting apart, for example
                // after the row was edited elsewhere.
                if ( TypeConvert.ToInt( _rowItem[ "irelationindex" ] ) != _curRelationIndex )
                {
                    throw new Exception( "错误的索引号" + _curRelationIndex.ToString() + ",请重新读取!" );
                }
                string strTableName = TypeConvert.ToString( _rowItem[ "csubtbl" ] );
                string strAlias = TypeConvert.ToString( _rowItem[ "csubtblalias" ] );
                int iMinNum = TypeConvert.ToInt( _dalQuery.TblSourceTable.Compute( "min(irelationindex)", "" ) );

                // The lowest-numbered join links directly to the main table and may go only when
                // it is the last join. Example: a list of main (-1), 101 and 102 holds 3 rows, so
                // deleting 101 throws while deleting 102 is allowed.
                if ( iMinNum == _curRelationIndex )
                {
                    if ( iRows != 2 )
                        throw new Exception( "关键表连接，只能最后一个删除！" );
                }
                else
                {
                    // A later join that uses this table, with the same name and alias, as its
                    // primary side would lose its left side, so the delete is refused.
                    if ( _dalQuery.TblSourceTable.Select( "irelationindex>" + _curRelationIndex.ToString() + " and cprimarytbl='" + strTableName + "' and cprimarytblalias='" + strAlias + "'", "" ).Length > 0 )
                        throw new Exception( "表已经被其他子表关联，无法删除！" );
                }

                //是否被字段对象引用
                DataRow[] drTemp = _dalQuery.TblItem.Select( "ctblcode='" + ( strAlias.Length > 0 ? strAlias : strTableName ) + "'", string.Empty );
                if ( drTemp.Length > 0 )
                {
                    if ( MsgBox.ShowQuestionMessage( "该表已经被字段引用，如果删除表，关联的字段也将被删除，确定要删除该来源表吗?", "删除表" ) == DialogResult.No )
                        return;
                }
                else
                {
                    if ( MsgBox.ShowQuestionMessage( "确定要删除该来源表吗?", "删除表" ) == DialogResult.No )
                        return;
                }
                // Runs only after the user confirms; the referencing field rows are removed before
                // the join row itself.
                foreach ( DataRow dr in drTemp )
                {
                    dr.Delete();
                }

                //删除来源表
                DataRow[] dr1 = _dalQuery.TblSourceTable.Select( "irelationindex=" + _curRelationIndex.ToString() );
                if ( dr1.Length > 0 )
                    dr1[ 0 ].Delete();

                // Keeps the local list in step so that later combo fills no longer offer the
                // deleted table.
                dr1 = _tblSourceTableList.Select( "irelationindex=" + _curRelationIndex.ToString() );
                if ( dr1.Length > 0 )
                    dr1[ 0 ].Delete();
            }
            // Fires only when the delete went through; the early returns on "No" skip it.
            if ( UpdatedItem != null )
                UpdatedItem( this, new EventArgs() );
        }

        /// <summary>
        /// Throws on the first problem found, after moving focus to the offending control; returns
        /// true otherwise.
        /// </summary>
        bool ValiDateItem()
        {
            cprimarytbl.Focus();
            if ( cprimarytbl.Text.Length == 0 )
            {
                cprimarytbl.Focus();
                throw new Exception( cprimarytbl.Caption + "不允许为空！" );
            }

            // `csubtbl` is visible only in status 2, so the joined table is required only there.
            if ( csubtbl.Visible )
            {
                if ( csubtbl.Text.Length == 0 )
                {
                    csubtbl.Focus();
                    throw new Exception( csubtbl.Caption + "不允许为空！" );
                }
            }

            // Each table is identified by its alias, or by its name when it has no alias, and that
            // identifier must be unique across the query; the comparison is case-sensitive.
            if ( _status > 0 )
            {
                DataRow[] drTemp = _dalQuery.TblSourceTable.Select( "", "irelationindex", DataViewRowState.CurrentRows );
                if ( drTemp.Length > 0 )  //如果状态是主表或子表,要检查表名和别名是否冲突
                {
                    string strAlias = string.Empty, strTemp = string.Empty;
                    // Status 1 checks the primary table's identifier; status 2 checks the joined
                    // table's identifier.
                    if ( _status == 1 )
                    {
                        strAlias = cprimarytblalias.Text.Length > 0 ? cprimarytblalias.Text : cprimarytbl.KeyValue;
                    }
                    else
                    {
                        strAlias = csubtblalias.Text.Length > 0 ? csubtblalias.Text : csubtbl.KeyValue;
                    }
                    int index = -1;
                    if ( _rowItem != null )
                    {
                        index = TypeConvert.ToInt( _rowItem[ "irelationindex" ] );
                    }
                    // For a joined table, the main table of the joins (primary side of the
                    // lowest-numbered row) is also checked. `index` skips the row being edited, so
                    // it is not compared with itself.
                    if ( _status == 2 )
                    {
                        DataRow dr1 = drTemp[ 0 ];
                        strTemp = TypeConvert.ToString( dr1[ "cprimarytblalias" ] ).Length > 0 ? TypeConvert.ToString( dr1[ "cprimarytblalias" ] ) : TypeConvert.ToString( dr1[ "cprimarytbl" ] );
                        if ( strTemp == strAlias )
                            throw new Exception( "表名称或别名与其它表别名冲突,建议更改表别名！" );
                    }
                    else
                    {
                        // In status 1 no row is skipped, so the primary identifier is checked
                        // against every joined table.
                        index = -1;
                    }

                    drTemp = _dalQuery.TblSourceTable.Select();

                    foreach ( DataRow dr2 in drTemp )
                    {
                        if ( TypeConvert.ToInt( dr2[ "irelationindex" ] ) == index )
                            continue;
                        strTemp = TypeConvert.ToString( dr2[ "csubtblalias" ] ).Length > 0 ? TypeConvert.ToString( dr2[ "csubtblalias" ] ) : TypeConvert.ToString( dr2[ "csubtbl" ] );
                        if ( strTemp == strAlias )
                            throw new Exception( "表名称或别名与其它表别名冲突,建议更改表别名！" );
                    }
                }

                // A join needs at least one column pair or a free condition. Each of the three
                // pairs must be filled on both sides or left empty on both.
                if ( _status == 2 )
                {
                    //子表需要检查关联列和其他条件是否都为空
                    if ( cprimaryfld0.Text.Length == 0 && cprimaryfld1.Text.Length == 0 && cprimaryfld2.Text.Length == 0 && crelationfilter.Text.Length == 0 )
                    {
                        cprimaryfld0.Focus();
                        throw new Exception( "请设置表之间的关联列！" );
                    }

                    //第1组关联列只填了1个
                    if ( ( cprimaryfld0.Text.Length > 0 && csubfld0.Text.Length == 0 ) || ( cprimaryfld0.Text.Length == 0 && csubfld0.Text.Length > 0 ) )
                    {
                        if ( cprimaryfld0.Text.Length == 0 )
                            cprimaryfld0.Focus();
                        else
                            csubfld0.Focus();
                        throw new Exception( "请完整填写关联列！" );
                    }

                    //第2组关联列只填了1个
                    if ( ( cprimaryfld1.Text.Length > 0 && csubfld1.Text.Length == 0 ) || ( cprimaryfld1.Text.Length == 0 && csubfld1.Text.Length > 0 ) )
                    {
                        if ( cprimaryfld1.Text.Length == 0 )
                            cprimaryfld1.Focus();
                        else
                            csubfld1.Focus();
                        throw new Exception( "请完整填写关联列！" );
                    }

                    //第3组关联列只填了1个
                    if ( ( cprimaryfld2.Text.Length > 0 && csubfld2.Text.Length == 0 ) || ( cprimaryfld2.Text.Length == 0 && csubfld2.Text.Length > 0 ) )
                    {
                        if ( cprimaryfld2.Text.Length == 0 )
                            cprimaryfld2.Focus();
                        else
                            csubfld2.Focus();
                        throw new Exception( "请完整填写关联列！" );
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Validates, then writes the form back to `TblSourceTable`, or to `TblMain` for status 0.
        /// If the table's identifier changed, the old one is also replaced wherever other joins or
        /// `TblItem` rows use it. Validation errors propagate to the caller.
        /// </summary>
        public void SaveItem()
        {
            ValiDateItem();
            // An existing main or primary table (status 0 or 1) is saved without touching the join
            // columns of a row.
            bool isnotUpdateSource = _isNewItem == false && _status < 2;
            string strTblAlias = string.Empty, strTblAlias1 = string.Empty;
            if ( isnotUpdateSource == false )
            {
                if ( _isNewItem )
                {
                    _rowItem = _dalQuery.TblSourceTable.NewRow();
                    // The new row gets the next index from `GetNewItemIndex` and the query id from
                    // `TblMain`.
                    int newIndex = GetNewItemIndex();
                    _rowItem[ "irelationindex" ] = newIndex;
                    _rowItem[ "iqryid" ] = _dalQuery.TblMain.Rows[ 0 ][ "iqryid" ];
                }
                else
                {
                    // Old and new identifiers (alias, or name when there is no alias) are recorded
                    // here so that a rename can be carried to other rows below.
                    strTblAlias = TypeConvert.ToString( _rowItem[ "csubtblalias" ] ).Length > 0 ? TypeConvert.ToString( _rowItem[ "csubtblalias" ] ) : TypeConvert.ToString( _rowItem[ "csubtbl" ] );
                    strTblAlias1 = csubtblalias.Text.Length > 0 ? csubtblalias.Text : csubtbl.KeyValue;
                    _rowItem.BeginEdit();
                }
                try
                {
                    // Uses the index-aligned `lstSourceTable` to turn the combo choice back into
                    // name and alias. Example: "orders,o" gives `cprimarytbl` "orders" and
                    // `cprimarytblalias` "o". With nothing selected the list indexer throws and
                    // the catch rethrows.
                    string[] strTemp = lstSourceTable[ cprimarytbl.SelectedIndex ].Split( ',' );
                    _rowItem[ "cprimarytbl" ] = strTemp[ 0 ];
                    _rowItem[ "cprimarytblalias" ] = strTemp[ 1 ];
                    _rowItem[ "csubtbl" ] = csubtbl.KeyValue;
                    _rowItem[ "csubtblalias" ] = csubtblalias.Text;
                    // Stored in lower case, the form `LoadItem`'s switch compares against.
                    _rowItem[ "cjointype" ] = this.GetInnerJoinString().ToLower();
                    _rowItem[ "cprimaryfld0" ] = cprimaryfld0.Text;
                    _rowItem[ "cprimaryfld1" ] = cprimaryfld1.Text;
                    _rowItem[ "cprimaryfld2" ] = cprimaryfld2.Text;
                    _rowItem[ "csubfld0" ] = csubfld0.Text;
                    _rowItem[ "csubfld1" ] = csubfld1.Text;
                    _rowItem[ "csubfld2" ] = csubfld2.Text;
                    _rowItem[ "crelationfilter" ] = crelationfilter.Text;
                    _rowItem[ "bmustsel" ] = bmustsel.Checked;

                    if ( _isNewItem )
                    {
                        // The row is added to `TblSourceTable` first. If the local list is still
                        // empty, the primary table is inserted with index -1 before the joined
                        // table, keeping the main table first.
                        _dalQuery.TblSourceTable.Rows.Add( _rowItem );
                        //先插入主表
                        if ( _tblSourceTableList.Select().Length == 0 )
                        {
                            InsertSourceTableListItem( TypeConvert.ToString( _rowItem[ "cprimarytbl" ] ), TypeConvert.ToString( _rowItem[ "cprimarytblalias" ] ), -1 );
                        }
                        InsertSourceTableListItem( TypeConvert.ToString( _rowItem[ "csubtbl" ] ), TypeConvert.ToString( _rowItem[ "csubtblalias" ] ), TypeConvert.ToInt( _rowItem[ "irelationindex" ] ) );
                        _curRelationIndex = TypeConvert.ToInt( _rowItem[ "irelationindex" ] );
                    }
                    else
                    {
                        ModifySourceTableListItem( TypeConvert.ToInt( _rowItem[ "irelationindex" ] ), TypeConvert.ToString( _rowItem[ "csubtbl" ] ), TypeConvert.ToString( _rowItem[ "csubtblalias" ] ) );
                        _rowItem.EndEdit();
                    }
                }
                catch
                {
                    // Undoes the field writes to an existing row; a new row has no `BeginEdit` to
                    // cancel.
                    if ( !_isNewItem )
                        _rowItem.CancelEdit();
                    throw;
                }
            }
            else
            {
                // Status 0 renames the main table in `TblMain` and in list row -1; status 1
                // changes `_rowItem`'s primary table and alias.
                if ( _status == 0 )
                {
                    strTblAlias = TypeConvert.ToString( _dalQuery.TblMain.Rows[ 0 ][ "cprimarytable" ] );
                    strTblAlias1 = cprimarytbl.KeyValue;
                    _dalQuery.TblMain.Rows[ 0 ][ "cprimarytable" ] = cprimarytbl.KeyValue;
                    ModifySourceTableListItem( -1, cprimarytbl.KeyValue, string.Empty );
                }
                else
                {
                    strTblAlias = TypeConvert.ToString( _rowItem[ "cprimarytblalias" ] ).Length > 0 ? TypeConvert.ToString( _rowItem[ "cprimarytblalias" ] ) : TypeConvert.ToString( _rowItem[ "cprimarytbl" ] );
                    strTblAlias1 = cprimarytblalias.Text.Length > 0 ? cprimarytblalias.Text : cprimarytbl.KeyValue;
                    _rowItem[ "cprimarytbl" ] = cprimarytbl.KeyValue;
                    _rowItem[ "cprimarytblalias" ] = cprimarytblalias.Text;
                    ModifySourceTableListItem( -1, cprimarytbl.KeyValue, cprimarytblalias.Text );
                }
            }

            // Skipped for new rows, where the old identifier is empty, and for changes only in
            // letter case. Example: adding alias "o" to joined table "orders" changes the
            // identifier from "orders" to "o". Joins whose primary side was "orders" then get
            // "orders"/"o", and `TblItem` rows with `ctblcode` "orders" become "o".
            if ( strTblAlias.Length > 0 && !strTblAlias.Equals( strTblAlias1, StringComparison.OrdinalIgnoreCase ) )
            {
                DataRow[] drTemp = _dalQuery.TblSourceTable.Select();
                string strTemp = string.Empty;
                foreach ( DataRow dr in drTemp )
                {
                    strTemp = TypeConvert.ToString( dr[ "cprimarytblalias" ] ).Length > 0 ? TypeConvert.ToString( dr[ "cprimarytblalias" ] ) : TypeConvert.ToString( dr[ "cprimarytbl" ] );
                    if ( strTemp.Equals( strTblAlias, StringComparison.OrdinalIgnoreCase ) )
                    {
                        // These rows take the joined-table values of _rowItem for status 2 and its
                        // main-table values otherwise; in the status 0
                        // branch _rowItem is not set here, so it holds whatever the last load or
                        // save left.
                        dr[ "cprimarytbl" ] = _rowItem[ _status == 2 ? "csubtbl" : "cprimarytbl" ];
                        dr[ "cprimarytblalias" ] = _rowItem[ _status == 2 ? "csubtblalias" : "cprimarytblalias" ];
                    }

                }
                //表名称或者别名修改了,表名称及别名在来源表对象和引用字段中都在用,所以有必要也做更新
                drTemp = _dalQuery.TblItem.Select();
                foreach ( DataRow dr in drTemp )
                {
                    // Field rows refer to their table by the same alias-or-name identifier, so
                    // they follow the rename.
                    if ( dr[ "ctblcode" ].ToString().Equals( strTblAlias, StringComparison.OrdinalIgnoreCase ) )
                    {
                        dr[ "ctblcode" ] = strTblAlias1;
                    }
                }
            }
            // Listeners are notified after every save, then the item counts as saved and
            // unchanged.
            if ( UpdatedItem != null )
                UpdatedItem( this, new EventArgs() );
            _isNewItem = false;
            _ischange = false;
        }

        /// <summary>
        /// In status 0 and 1 the primary control is a button editor (read-only in status 1) and all
        /// join controls are hidden; in status 2 it becomes a combo box.
        /// </summary>
        void SetFormControlStatus( int status )
        {
            if ( status == 0 || status == 1 ) //status=0 第1个表被选中 status=1 主表被选中  
            {
                cprimarytbl.AsTextEditType = TextEditTypeEnum.ButtonEdit;
                cprimarytbl.ReadOnly = status == 1;
                if ( status == 0 )
                    cprimarytblalias.Visible = false;
                else if ( status == 1 )
                {
                    cprimarytblalias.Visible = true;
                    cprimarytbl.ReadOnly = true;
                }
                csubtbl.Visible =
                    csubtblalias.Visible =
                    clGroupBox1.Visible = clGroupBox2.Visible = clGroupBox3.Visible = false;
            }
            else
            {
                // `DisableTextEditor` allows only picks from the list, so `SelectedIndex` stays in
                // step with `lstSourceTable`.
                cprimarytbl.AsTextEditType = TextEditTypeEnum.ComboBoxEdit;
                cprimarytbl.ReadOnly = false;
                cprimarytbl.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                cprimarytblalias.Visible = false;
                csubtbl.Visible =
                    csubtblalias.Visible =
                    clGroupBox1.Visible = clGroupBox2.Visible = clGroupBox3.Visible = true;
            }

        }

        /// <summary>
        /// Writes a readable join clause into `lblInnerjion`. Example: Left Join, primary "orders",
        /// joined alias "d" and pair id/order_id give "Left Join orders.id = d.order_id". Further
        /// pairs follow after "\n and ", and the free condition after a line break.
        /// </summary>
        void CreateTblJoinSql()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append( this.GetInnerJoinString() );
            sql.Append( " " );
            string strPrimaryTbl = string.Empty, strSubTbl = string.Empty;

            if ( cprimarytbl.AsTextEditType == TextEditTypeEnum.ComboBoxEdit )
            {
                // With no primary table chosen, the method returns and the label keeps its old
                // text.
                if ( cprimarytbl.SelectedIndex == -1 )
                    return;
                string[] strTemp = lstSourceTable[ cprimarytbl.SelectedIndex ].Split( ',' );
                strPrimaryTbl = strTemp[ 0 ];
            }
            else
            {
                strPrimaryTbl = cprimarytbl.KeyValue;
            }
            // The joined side is named by its alias when one is given, otherwise by its table
            // name.
            if ( csubtblalias.Text.Length > 0 )
                strSubTbl = csubtblalias.Text;
            else
                strSubTbl = csubtbl.KeyValue;
            if ( cprimaryfld0.Text.Length > 0
                && csubfld0.Text.Length > 0 )
            {
                sql.Append( strPrimaryTbl );
                sql.Append( "." );
                sql.Append( cprimaryfld0.Text );
                sql.Append( " = " );
                sql.Append( strSubTbl );
                sql.Append( "." );
                sql.Append( csubfld0.Text );
            }
            if ( cprimaryfld1.Text.Length > 0
                && csubfld1.Text.Length > 0 )
            {
                // The " and " separator depends only on whether earlier primary columns are
                // filled.
                if ( cprimaryfld0.Text.Length > 0 )
                    sql.Append( "\n and " );
                sql.Append( strPrimaryTbl );
                sql.Append( "." );
                sql.Append( cprimaryfld1.Text );
                sql.Append( " = " );
                sql.Append( strSubTbl );
                sql.Append( "." );
                sql.Append( csubfld1.Text );
            }
            if ( cprimaryfld2.Text.Length > 0
                && csubfld2.Text.Length > 0 )
            {
                if ( cprimaryfld0.Text.Length > 0 || cprimaryfld1.Text.Length > 0 )
                    sql.Append( "\n and " );
                sql.Append( strPrimaryTbl );
                sql.Append( "." );
                sql.Append( cprimaryfld2.Text );
                sql.Append( " = " );
                sql.Append( strSubTbl );
                sql.Append( "." );
                sql.Append( csubfld2.Text );
            }
            if ( crelationfilter.Text.Length > 0 )
            {
                sql.Append( "\n" );
                sql.Append( crelationfilter.Text );
            }
            this.lblInnerjion.Text = sql.ToString();
        }

        /// <summary>
        /// Maps the two "include all rows" checkboxes to a join keyword: primary only gives Left,
        /// joined only gives Right, both give Outer, neither gives Inner.
        /// </summary>
        string GetInnerJoinString()
        {
            if ( chkIncludePrimary.Checked )
            {
                if ( chkIncludeSub.Checked )
                    return "Outer Join";
                else
                    return "Left Join";
            }
            else
            {
                if ( chkIncludeSub.Checked )
                    return "Right Join";
                else
                    return "Inner Join";
            }
        }


        //当数据发生变更的时候，通知外面的控件，控制其工具条按钮

        public event EventHandler BeginEdit;
        /// <summary>
        /// Raised after `SaveItem` and after a confirmed delete. `BeginEdit` is raised by
        /// `ChangeStatus` on the first edit of an existing item.
        /// </summary>
        public event EventHandler UpdatedItem;

        /// <summary>
        /// Only the first change after a load raises `BeginEdit`, and never for an item started by
        /// `AddItem`.
        /// </summary>
        void ChangeStatus()
        {
            if ( _isloading ) return;
            if ( !_ischange )
            {
                _ischange = true;
                if ( !_isNewItem && BeginEdit != null )
                    BeginEdit( this, new EventArgs() );
            }
        }

        /// <summary>
        /// Shared handler for every editor and checkbox of the form; it marks the change and
        /// refreshes the join preview.
        /// </summary>
        private void txt_TextChange( object sender, EventArgs e )
        {
            if ( _isloading ) return;
            ChangeStatus();
            CreateTblJoinSql();
        }

        /// <summary>
        /// Shared by all six column editors. Editors whose name starts with "cprimaryfld" pick from
        /// the primary table, and the others from the joined table.
        /// </summary>
        private void field_ButtonClicked( object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e )
        {
            CLButtonEdit button = sender as CLButtonEdit;
            string strTbl = string.Empty;
            // The primary table comes from `lstSourceTable` in combo mode, or from the key value
            // in button mode; nothing opens when no primary table is selected.
            if ( button.Name.StartsWith( "cprimaryfld" ) )
            {
                if ( cprimarytbl.AsTextEditType == TextEditTypeEnum.ComboBoxEdit )
                {
                    if ( cprimarytbl.SelectedIndex == -1 ) return;
                    string[] strTemp = lstSourceTable[ cprimarytbl.SelectedIndex ].Split( ',' );
                    strTbl = strTemp[ 0 ];
                }
                else
                {
                    strTbl = cprimarytbl.KeyValue;
                }
            }
            else
            {
                strTbl = csubtbl.KeyValue;
            }
            frmRefSourceField frmRef = new frmRefSourceField( _dalQuery, strTbl );
            // The column dialog may already be disposed after construction; it is then not shown.
            if ( frmRef.IsDisposed )
                return;
            // Only an OK result copies the chosen column name into the editor that was clicked.
            if ( frmRef.ShowDialog() == DialogResult.OK )
            {
                button.Text = frmRef.SelectedFieldName;
            }
        }

        /// <summary>
        /// Picks the joined table from a dialog; on OK the display name goes into the text and the
        /// real table name into the key value.
        /// </summary>
        private void csubtbl_ButtonClicked( object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e )
        {
            frmRefSourceTable frmRef = new frmRefSourceTable( _dalQuery );
            if ( frmRef.IsDisposed )
                return;
            if ( frmRef.ShowDialog() == DialogResult.OK )
            {
                csubtbl.Text = frmRef.SelectedTableNameCN;
                csubtbl.KeyValue = frmRef.SelectedTableName;
            }
        }

        /// <summary>
        /// Handles a table name typed into `csubtbl`: empty text clears the key. Otherwise the
        /// typed text becomes the key value and is replaced on screen by its display name when
        /// `GetTableNameCN` returns one.
        /// </summary>
        private void csubtbl_ValidateTextChanged( object sender, CancelEventArgs e )
        {
            try
            {
                if ( csubtbl.Text.Length == 0 )
                    csubtbl.KeyValue = string.Empty;
                else
                {
                    // Lookup errors are shown in a message box instead of propagating out of the
                    // validation event.
                    string strName = _dalQuery.GetTableNameCN( csubtbl.Text );
                    csubtbl.KeyValue = csubtbl.Text;
                    if ( strName.Length > 0 )
                        csubtbl.Text = strName;
                }
                CreateTblJoinSql();
            }
            catch ( Exception ex )
            {
                MsgBox.ShowErrorMessage( ex.Message, "表读取" );
            }
        }
    }
}
