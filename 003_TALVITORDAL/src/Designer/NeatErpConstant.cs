namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// 快递单打印设计(ExpressPrint)的表名
    /// </summary>
    public static class NeatErpTableConstant
    {
        public const string DesignerExpMain = "DesignerExpMain";
        public const string DesignerExpDetail = "DesignerExpDetail";
    }

    /// <summary>
    /// 快递单打印设计(ExpressPrint)的字段名。ItemName/ItemCode/ProductSection也是来源单据项目表的列名。
    /// </summary>
    public static class NeatErpFieldConstant
    {
        public const string CardCode = "CardCode";
        public const string CEXPTYPE = "CEXPTYPE";
        public const string DesignerExpDetailExpId = "ExpId";
        public const string ItemCode = "ccarditemcode";
        public const string ItemName = "ccarditemname";
        public const string ProductSection = "ccardsection";
    }

    /// <summary>
    /// 快递单打印设计(ExpressPrint)的提示信息
    /// </summary>
    public static class NeatErpMsgConstant
    {
        public const string PubArgNull = "参数不能为空！";
        public const string DeleteErrorOfRowIdLessThanTenThousand = "系统内置的打印模版(编号小于10000)不能删除！";
    }

    /// <summary>
    /// 快递单打印设计(ExpressPrint)的语句片段，按调用处的顺序拼接。
    /// </summary>
    public static class NeatErpSPs
    {
        #region 删除、新增模版
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_1 = "DELETE FROM DesignerExpDetail WHERE ExpId=";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_2 = "DELETE FROM DesignerExpMain WHERE ExpId=";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_3 = "INSERT INTO DesignerExpMain(ExpId,CardCode,ExpressCompany,ExpressModuleName,AppName,ModuleName,IsDefault,PageWidth,PageHeight,MarginLeft,MarginRight,MarginTop,MarginBottom,BackgroundImage,ModifyTime";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_4 = ",CEXPTYPE";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_5 = ") VALUES({0},'";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_10 = "','";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_14 = "',";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_16 = ",";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_17 = ",";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_23 = "NULL";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_25 = "'";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_27 = ",''";
        public const string ExpressPrintMaintain_sp_D_ExpressPrintModule_29 = ")";
        public const string ExpressPrintMaintain_fn_TableMaxID_30 = "SELECT CASE WHEN MAX(ExpId)>=10000 THEN MAX(ExpId)+1 ELSE 10000 END FROM DesignerExpMain";
        #endregion

        #region 复制模版
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_31 = "UPDATE a SET a.PageWidth=b.PageWidth,a.PageHeight=b.PageHeight,";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_32 = "a.MarginLeft=b.MarginLeft,a.MarginRight=b.MarginRight,a.MarginTop=b.MarginTop,a.MarginBottom=b.MarginBottom,a.BackgroundImage=b.BackgroundImage,a.ModifyTime=GETDATE()";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_33 = " FROM DesignerExpMain a,(SELECT * FROM DesignerExpMain WHERE ExpId=";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_34 = ") b WHERE a.ExpId=";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_35 = ";DELETE FROM DesignerExpDetail WHERE ExpId=";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_36 = "SELECT * INTO #ExpDetail FROM DesignerExpDetail WHERE ExpId=";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_37 = ";";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_38 = "UPDATE #ExpDetail SET ExpId=";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_51 = "INSERT INTO DesignerExpDetail SELECT * FROM #ExpDetail;DROP TABLE #ExpDetail";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_39 = "UPDATE DesignerExpMain a,(SELECT * FROM DesignerExpMain WHERE ExpId=";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_40 = ") b SET a.PageWidth=b.PageWidth,a.PageHeight=b.PageHeight,a.MarginLeft=b.MarginLeft,a.MarginRight=b.MarginRight,a.MarginTop=b.MarginTop,a.MarginBottom=b.MarginBottom,a.BackgroundImage=b.BackgroundImage";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_52 = ",a.ModifyTime=";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_41 = " WHERE a.ExpId=";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_42 = "DELETE FROM DesignerExpDetail WHERE ExpId=";
        public const string ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_43 = "SELECT * FROM DesignerExpDetail WHERE ExpId=";
        #endregion

        #region 模版列表
        public const string ExpressPrintMaintain_sp_Q_ExpressPrintModuleList_44 = "SELECT * FROM DesignerExpMain ORDER BY CardCode,ExpId";
        public const string ExpressPrintMaintain_sp_Q_ExpressPrintModuleList_48 = "SELECT * FROM DesignerExpMain WHERE CardCode='";
        public const string ExpressPrintMaintain_sp_Q_ExpressPrintModuleList_49 = "' ORDER BY ExpId";
        #endregion

        #region 来源单据项目
        /// <summary>
        /// 单据类型的默认表单号，后接单据类型代码与_4
        /// </summary>
        public const string DesignerExpPrintPage_sp_Q_IsBrandStoreSalesOrder_3 = "SELECT TOP 1 CardID FROM Card WHERE CardType='";
        public const string DesignerExpPrintPage_sp_Q_IsBrandStoreSalesOrder_4 = "' ORDER BY IsDefault DESC,CardID";
        /// <summary>
        /// 表单项目，列依次为名称、代码、标题、区域、顺序、宽度、可见
        /// </summary>
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_5 = "SELECT ItemName AS ccarditemname,ItemCode AS ccarditemcode,ItemName AS ccaption,CardSection AS ccardsection,TabIndex AS itabindex,Width AS iwidth,Visible AS bvisible FROM CardItem WHERE CardID=";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_6 = " AND Visible=";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_7 = " ORDER BY CardSection,TabIndex";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_8 = "打印日期";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_9 = "PrintDate";
        /// <summary>
        /// 附加项目所在区域(表头)
        /// </summary>
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_10 = "T";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_11 = "打印时间";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_12 = "PrintTime";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_13 = "打印人";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_14 = "PrintUser";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_15 = "页码";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_16 = "PageNo";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_17 = "总页数";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_18 = "PageCount";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_19 = "公司名称";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_20 = "CompanyName";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_21 = "自定义文本";
        public const string DesignerExpPrintPage_sp_Q_SourceVoucherItem_22 = "CustomText";
        #endregion
    }
}
