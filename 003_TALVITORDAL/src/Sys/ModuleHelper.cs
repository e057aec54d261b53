/*
 * Maps the module enumeration to short string codes and back, loads each module's settings by
 * those codes, and reads a module's start date from the shared setting cache. StartModule builds
 * the list of codes a module needs, often "11" ahead of its own, and passes each one to a new
 * AppSetting to load. GetSubId and GetMdouleEnum are inverse lookups over the same sixteen codes.
 * GetModuleStartDate sends an enum value through GetSubId and turns the code into a cache key.
 */
using System;
using System.Collections.Generic;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Sys
{
    public class ModuleHelper
    {
        /// <summary>
        /// 启动模块
        /// </summary>
        /// <param name="module">模块</param>
        public static bool StartModule(ModuleEnum module)
        {
            // Passes false, so every code in the module's list is loaded again even if its
            // settings are already loaded.
            return StartModule(module, false);
        }
        /// <summary>
        /// 启动模块
        /// </summary>
        /// <param name="module">模块</param>
        /// <param name="checkExists">检查模块是否已加载</param>
        public static bool StartModule(ModuleEnum module, bool checkExists)
        {
            // Codes are collected in load order, and for several modules "11" comes before the
            // module's own code; for example, Warehouse loads "11", then "26", then "31".
            List<string> subList = new List<string>();
            switch (module)
            {
                case ModuleEnum.Base:
                    subList.Add("11");
                    subList.Add("25");
                    break;
                case ModuleEnum.Report:
                    subList.Add("3B");
                    break;
                case ModuleEnum.OA:
                    subList.Add("39");
                    break;
                case ModuleEnum.Customer:
                    subList.Add("11");
                    subList.Add("21");
                    break;
                case ModuleEnum.Supplier:
                    subList.Add("11");
                    subList.Add("26");
                    break;
                case ModuleEnum.Warehouse:
                    subList.Add("11");
                    subList.Add("26");
                    subList.Add("31");
                    break;
                // Products adds no codes, so a call for it loads nothing and returns at the
                // empty-list check below.
                case ModuleEnum.Products:
                    break;
                case ModuleEnum.Accounting:
                    subList.Add("11");
                    subList.Add("35");
                    break;
                case ModuleEnum.CostCenter:
                    subList.Add("11");
                    subList.Add("25");
                    break;
                case ModuleEnum.Project:
                    subList.Add("24");
                    break;
                case ModuleEnum.Pos:
                    subList.Add("11");
                    subList.Add("28");
                    break;
                case ModuleEnum.Consumer:
                    subList.Add("11");
                    subList.Add("29");
                    break;
                case ModuleEnum.KPI:
                    subList.Add("3C");
                    break;
                case ModuleEnum.Interface:
                    subList.Add("17");
                    subList.Add("3A");
                    break;
                case ModuleEnum.Fixed:
                    subList.Add("17");
                    break;
                case ModuleEnum.POSWinService:
                    subList.Add("3");
                    break;
            }
            // Any value with no case above, such as None, also leaves the list empty. Returning
            // here skips creating an AppSetting.
            if (subList.Count <= 0)
            {
                return true;
            }

            // One AppSetting instance serves the whole list, so the loaded check and the loads for
            // one call all go through the same object.
            AppSetting appSetting = new AppSetting();
            foreach (string t in subList)
            {
                //跳过已启动模块的加载
                if (checkExists && appSetting.ModuleSettingsIsLoaded(t)) continue;
                // Different StartModule calls can ask for the same code, such as "11". With
                // checkExists false, that code is loaded on each of those calls.
                appSetting.LoadModuleSettings(t);
            }
            // The result is true on every path that completes, so it cannot tell a caller whether
            // any loading happened.
            return true;
        }

        /// <summary>
        /// 获取模块子标识ID
        /// </summary>
        /// <param name="module">模块</param>
        public static string GetSubId(ModuleEnum module)
        {
            // Each mapped value returns the code that GetMdouleEnum accepts for it, so
            // GetMdouleEnum(GetSubId(m)) gives back m for all sixteen values.
            switch (module)
            {
                case ModuleEnum.Base:
                    return "11";
                case ModuleEnum.Report:
                    return "3B";
                case ModuleEnum.OA:
                    return "39";
                case ModuleEnum.Customer:
                    return "21";
                case ModuleEnum.Supplier:
                    return "26";
                case ModuleEnum.Warehouse:
                    return "31";
                case ModuleEnum.Products:
                    return "22";
                case ModuleEnum.Accounting:
                    return "35";
                case ModuleEnum.CostCenter:
                    return "25";
                case ModuleEnum.Project:
                    return "24";
                case ModuleEnum.Pos:
                    return "28";
                case ModuleEnum.Consumer:
                    return "29";
                case ModuleEnum.KPI:
                    return "3C";
                case ModuleEnum.Interface:
                    return "3A";
                case ModuleEnum.Fixed:
                    return "17";
                case ModuleEnum.POSWinService:
                    return "3";
            }
            // Unmapped values such as None give an empty string, which GetModuleStartDate answers
            // with its default date.
            return string.Empty;
        }

        /// <summary>
        /// 根据模块子标识ID获取模块
        /// </summary>
        /// <param name="subId">模块子标识ID</param>
        public static ModuleEnum GetMdouleEnum(string subId)
        {
            // Upper-casing makes the lookup case-insensitive, so "3b" finds Report. A null subId
            // throws here.
            string toupperSubId = subId.ToUpper();
            switch (toupperSubId)
            {
                case "11":
                    return ModuleEnum.Base;
                case "21":
                    return ModuleEnum.Customer;
                case "26":
                    return ModuleEnum.Supplier;
                case "31":
                    return ModuleEnum.Warehouse;
                case "22":
                    return ModuleEnum.Products;
                case "39":
                    return ModuleEnum.OA;
                case "3B":
                    return ModuleEnum.Report;
                case "25":
                    return ModuleEnum.CostCenter;
                case "24":
                    return ModuleEnum.Project;
                case "35":
                    return ModuleEnum.Accounting;
                case "3C":
                    return ModuleEnum.KPI;
                case "28":
                    return ModuleEnum.Pos;
                case "29":
                    return ModuleEnum.Consumer;
                case "3A":
                    return ModuleEnum.Interface;
                case "17":
                    return ModuleEnum.Fixed;
                case "3":
                    return ModuleEnum.POSWinService;
            }
            // Any code not listed falls through to None instead of throwing.
            return ModuleEnum.None;
        }
        public static DateTime GetModuleStartDate(ModuleEnum module)
        {
            // The module is turned into its code first, so an unmapped module reaches the string
            // overload with an empty code.
            return GetModuleStartDate(GetSubId(module));
        }
        /// <summary>
        /// 获取模块初始化日期，模块子标识ID
        /// </summary>
        public static DateTime GetModuleStartDate(string subId)
        {
            // An empty code returns 1 January 2000, the same default used for the conversion
            // below.
            if (subId.Length == 0) return new DateTime(2000, 1, 1);
            // The cache key is the lower-cased code followed by "FirstDate"; for example, "3B"
            // becomes "3bFirstDate". Because of the lower-casing, callers may pass the code in
            // either case.
            object key = TALVITOR.DBUtility.PubConstant.AppSettingCache[subId.ToLower()+"FirstDate"];
            // The cached value is converted to a date, with 1 January 2000 passed as the default.
            return TypeConvert.ToDate(key,new DateTime(2000, 1, 1));
        }
    }
}
