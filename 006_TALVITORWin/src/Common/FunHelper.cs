/*
 * Opens windows and runs methods named by menu rows or command strings, builds DevExpress bar
 * menus from the user's permitted menu rows, and wraps a user-validation dialog, a workflow image
 * lookup and a daily error log. Menu commands go through RunMethodByCommand, or its POS variant
 * when PubConstant.IsPOS is set, which resolves a menu id, checks the grant and loads the menu
 * row. It then hands the row to BuildFormByMenu on the entry assembly's AppRun type. Command
 * strings such as "Asm.dll:Ns.Type.Method(1,abc)" are split into an assembly, a type and an
 * optional method. Their comma-separated text arguments are matched against signatures by
 * BuildConstructorParas, BuildMethodParas and FetchParameters. Every AppRun lookup shares one
 * cached entry assembly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using TALVITOR.DBUtility;
using TALVITOR.Win.Forms;
using TALVITOR.Utility;
using TALVITOR.DAL.User;
using TALVITOR.DAL.Designer;
using TALVITOR.DAL.Sys;
using TALVITOR.Win.BaseItem;
namespace TALVITOR.Win.Common
{
    /// <summary>
    /// 辅助方法
    /// </summary>
    public class FunHelper
    {
        /// <summary>
        /// Cache filled on first call to GetCurrentExecuteAssembly and reused by every AppRun
        /// lookup in this class.
        /// </summary>
        private static Assembly _currentExcuteAssembly = null;

        /// <summary>
        /// Opens whatever a menu command points at. commandType 5 runs commandText as a reflective
        /// command string. Type 1 treats commandText as a menu id. Type 2 treats it as a voucher
        /// type whose display name is the menu name. Any other type treats it as the menu name
        /// itself. relationValue must not be null, because its Length is read.
        /// </summary>
        public static void RunMethodByCommand(string subId, int commandType, string commandText, string relationField, string relationValue)
        {
            // In POS mode the whole call is handed to the POS variant, and subId is not used
            // there.
            if (PubConstant.IsPOS)
            {
                RunMethodByCommandInPOS(commandType, commandText, relationField, relationValue);
                return;
            }

            if (commandType == 5)
            {
                // Starting the module first means the command's target finds its module loaded; an
                // empty subId skips that step.
                if (subId.Length > 0)
                {
                    ModuleHelper.StartModule(ModuleHelper.GetMdouleEnum(subId), true);
                }
                RunMethodByCommand(commandText);
                return;
            }
            DAL.Sys.MenuItem item = new DAL.Sys.MenuItem();
            String menuId = string.Empty;
            string strMenuName = string.Empty;
            if (commandType == 1)
            {
                menuId = commandText;
            }
            else
            {
                if (commandType == 2)
                {
                    DAL.Designer.VoucherType voucherType = new VoucherType();
                    strMenuName = voucherType.GetVoucherTypeShowName(commandText);
                    // When the voucher type has no display name, the raw commandText is used as
                    // the menu name instead.
                    if (strMenuName.Length == 0)
                    {
                        strMenuName = commandText;
                    }
                }
                else
                {
                    strMenuName = commandText;
                }
                if (strMenuName.Length == 0)
                {
                    return;
                }
                // The name lookup is scoped to subId, so the same menu name under another module
                // does not match; an empty result ends the call silently.
                menuId = item.GetUserMenudIdbyName(subId, strMenuName);
                if (menuId.Length == 0)
                {
                    return;
                }
            }
            // Without the menu grant the call returns quietly, with no message shown here.
            if (!Grant.HasMenuGrant(menuId,string.Empty, false))
            {
                return;
            }
            DataTable dtMenu = item.LoadMenuItem(menuId);
            if (dtMenu.Rows.Count == 0)
            {
                return;
            }
            DataRow dr = dtMenu.Rows[0];
            Assembly assem = GetCurrentExecuteAssembly();
            string str = assem.FullName;
            // FullName looks like "MyApp, Version=..., Culture=..., PublicKeyToken=...", so the
            // text before the first comma, "MyApp", is the simple name, and the type sought is
            // "MyApp.AppRun".
            string relName = str.Substring(0, str.IndexOf(','));
            Type type = assem.GetType(relName + ".AppRun");
            if (type != null)
            {
                ModuleHelper.StartModule(ModuleHelper.GetMdouleEnum(subId), true);

                // BuildFormByMenu is invoked as a static method with four arguments: menu id, menu
                // name, command text and the show-dialog flag from the menu row.
                MethodInfo method = type.GetMethod("BuildFormByMenu");
                if (method == null)
                {
                    return;
                }
                bool blIsShowDialog = TypeConvert.ToBool(dr["bshowdialog"]);
                CLForm form = method.Invoke(null, new object[] { menuId, TypeConvert.ToString(dr["cmenuname"]), TypeConvert.ToString(dr["ccommand"]), blIsShowDialog }) as CLForm;
                // A null or already disposed form means the builder declined to open anything, for
                // example after its own check failed.
                if (form == null || form.IsDisposed)
                {
                    return;
                }
                bool bl = true;
                // With a relation value and an AdvanceBaseItemForm, ShowItem handles the display
                // of that one item. The built form itself is then closed and disposed instead of
                // shown.
                if (relationValue.Length > 0)
                {
                    if (form is AdvanceBaseItemForm)
                    {
                        (form as AdvanceBaseItemForm).ShowItem(relationValue);
                        bl = false;
                    }
                }

                if (bl)
                {
                    if (!blIsShowDialog)
                    {
                        // Tag carries the menu id on the modeless window.
                        form.Tag = menuId;
                        form.Show();
                    }
                    else
                    {
                        // A form that still has an MDI parent cannot be shown modally in Windows
                        // Forms, so the parent link is dropped before ShowDialog.
                        if (form.MdiParent != null)
                        {
                            form.MdiParent = null;
                        }
                        form.ShowDialog();
                    }
                }
                else
                {
                    form.Close();
                    form.Dispose();
                }
            }
        }
        /// <summary>
        /// POS counterpart of the five-argument RunMethodByCommand. It reads menus through
        /// POSMenuItem, looks names up without a module id, starts no module, and passes an empty
        /// command text to BuildFormByMenu. The type codes and the relationValue handling are the
        /// same.
        /// </summary>
        public static void RunMethodByCommandInPOS(int commandType, string commandText, string relationField, string relationValue)
        {

            if (commandType == 5)
            {
                RunMethodByCommand(commandText);
                return;
            }
            DAL.BaseItemChain.POSMenuItem item = new DAL.BaseItemChain.POSMenuItem();
            String menuId = string.Empty;
            string strMenuName = string.Empty;
            if (commandType == 1)
            {
                menuId = commandText;
            }
            else
            {
                if (commandType == 2)
                {
                    DAL.Designer.VoucherType voucherType = new VoucherType();
                    strMenuName = voucherType.GetVoucherTypeShowName(commandText);
                    if (strMenuName.Length == 0)
                    {
                        strMenuName = commandText;
                    }
                }
                else
                {
                    strMenuName = commandText;
                }
                if (strMenuName.Length == 0)
                {
                    return;
                }

                // Unlike the non-POS path, the POS name lookup takes only the menu name.
                menuId = item.GetUserMenudIdbyName(strMenuName);
                if (menuId.Length == 0)
                {
                    return;
                }
            }
            if (!Grant.HasMenuGrant(menuId, string.Empty, false))
            {
                return;
            }
            DataTable dtMenu = item.LoadPOSMenuItem(menuId);
            if (dtMenu.Rows.Count == 0)
            {
                return;
            }
            DataRow dr = dtMenu.Rows[0];
            Assembly assem = GetCurrentExecuteAssembly();
            string str = assem.FullName;
            string relName = str.Substring(0, str.IndexOf(','));
            Type type = assem.GetType(relName + ".AppRun");
            if (type != null)
            {
                MethodInfo method = type.GetMethod("BuildFormByMenu");
                if (method == null)
                {
                    return;
                }
                bool blIsShowDialog = TypeConvert.ToBool(dr["bshowdialog"]);
                CLForm form = method.Invoke(null, new object[] { menuId, TypeConvert.ToString(dr["cmenuname"]), string.Empty, blIsShowDialog }) as CLForm;
                if (form == null || form.IsDisposed)
                {
                    return;
                }
                bool bl = true;
                if (relationValue.Length > 0)
                {
                    if (form is AdvanceBaseItemForm)
                    {
                        (form as AdvanceBaseItemForm).ShowItem(relationValue);
                        bl = false;
                    }
                }

                if (bl)
                {
                    if (!blIsShowDialog)
                    {
                        form.Tag = menuId;
                        form.Show();
                    }
                    else
                    {
                        if (form.MdiParent != null)
                        {
                            form.MdiParent = null;
                        }
                        form.ShowDialog();
                    }
                }
                else
                {
                    form.Close();
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs a command string of the form "[assembly:]Namespace.Type[.Method](arg1,arg2)". When
        /// the whole path names a type, it constructs that type, shows it modally if it is a Form,
        /// and returns it. Otherwise the trailing part is a method name: the method is invoked, on
        /// a fresh instance when it is not static, and its result is returned. The string must
        /// contain '(' and ')'. Failure to find the assembly, type, method or a matching signature
        /// returns null.
        /// </summary>
        public static object RunMethodByCommand(string command)
        {
            int kIndex = command.IndexOf('(');
            string strClassPath = command.Substring(0, kIndex).Trim();
            string strAssemblyFile = string.Empty;
            Assembly assem = null;
            // An explicit prefix before ':' names the assembly. A ".dll" or ".exe" suffix loads it
            // as a file path; anything else loads it as an assembly name.
            if (strClassPath.IndexOf(':') >= 0)
            {
                strAssemblyFile = strClassPath.Substring(0, strClassPath.IndexOf(':'));
                strClassPath = strClassPath.Substring(strClassPath.IndexOf(':') + 1);
                if (strAssemblyFile.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || strAssemblyFile.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    assem = Assembly.LoadFrom(strAssemblyFile);
                }
                else
                {
                    assem = Assembly.Load(strAssemblyFile);
                }
            }
            else
            {
                // Without a prefix, the assembly name is guessed from the class path. For
                // "Shop.Forms.OrderForm" it first tries "Shop.Forms" and, when neither
                // Shop.Forms.dll nor Shop.Forms.exe exists, shortens to "Shop". It stops once a
                // file exists or no dot is left.
                strAssemblyFile = strClassPath.Substring(0, strClassPath.LastIndexOf('.'));
                while (true)
                {
                    if (File.Exists(strAssemblyFile + ".dll") || File.Exists(strAssemblyFile + ".exe") || strAssemblyFile.LastIndexOf('.') <= -1)
                    {
                        break;
                    }
                    // strAssemblyFile is always a prefix of strClassPath, so cutting strClassPath
                    // at its last dot drops one trailing segment.
                    strAssemblyFile = strClassPath.Substring(0, strAssemblyFile.LastIndexOf('.'));
                }
                assem = Assembly.Load(strAssemblyFile);
            }
            if (assem == null)
            {
                return null;
            }
            string tempName = strClassPath;
            Type type = null;
            // Finds the longest prefix of the path that is a type. With "Shop.Util.Run", where
            // only "Shop.Util" is a type, the loop ends at "Shop.Util", and "Run" becomes the
            // method name below.
            while (true)
            {
                type = assem.GetType(tempName);
                if (type != null || tempName.LastIndexOf('.') <= -1)
                {
                    break;
                }
                tempName = strClassPath.Substring(0, tempName.LastIndexOf('.'));
            }
            if (type == null)
            {
                return null;
            }
            // Arguments are the text between the first '(' and the last ')', so "X.Y(a,(b))"
            // yields "a,(b)".
            string paraAry = command.Substring(kIndex + 1, command.LastIndexOf(')') - kIndex - 1).Trim();
            object[] paras = null;
            // The full path resolved to a type, so the arguments go to a constructor.
            if (tempName == strClassPath)
            {
                #region 非静态，构造函数
                Form form = null;
                // An empty argument list means the parameterless constructor. Otherwise the first
                // public constructor whose parameters all convert is used, and null is returned
                // when none matches.
                paras = paraAry.Length > 0 ? BuildConstructorParas(type, paraAry) : new object[0];
                if (paras == null)
                {
                    return null;
                }
                if (paras.Length > 0)
                {
                    // A created object that is not a Form gives null here, so nothing is shown and
                    // null is returned.
                    form = Activator.CreateInstance(type, paras) as Form;
                }
                else
                {
                    form = Activator.CreateInstance(type) as Form;
                }
                if (form != null && !form.IsDisposed)
                {
                    form.ShowDialog();
                }
                return form;
                #endregion
            }
            else
            {
                // Everything after the type name and its dot is the method name. When more than
                // one segment was stripped, this holds a dot, matches no method and yields null.
                string methodName = strClassPath.Substring(tempName.Length + 1);
                if (methodName.Length > 0)
                {
                    #region 调用方法
                    MethodInfo method;
                    paras = BuildMethodParas(type, methodName, paraAry, out method);
                    if (method == null || paras == null)
                    {
                        return null;
                    }
                    // Instance methods run on a new object from the parameterless constructor, so
                    // no state carries over between calls.
                    if (method.IsStatic)
                    {
                        return method.Invoke(null, paras);
                    }
                    else
                    {
                        return method.Invoke(Activator.CreateInstance(type), paras);
                    }
                    #endregion
                }
                return null;
            }
        }

        /// <summary>
        /// 创建窗体
        /// </summary>
        /// <param name="menuid"></param>
        /// <param name="menuname">菜单名称</param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static CLForm BuildFormByCommand(string menuid, string menuname, string command)
        {
            int kIndex = command.IndexOf('(');
            string strClassPath = command.Substring(0, kIndex).Trim();
            string strAssemblyFile = string.Empty;
            Assembly assem = null;
            if (strClassPath.IndexOf(':') >= 0)
            {
                strAssemblyFile = strClassPath.Substring(0, strClassPath.IndexOf(':'));
                strClassPath = strClassPath.Substring(strClassPath.IndexOf(':') + 1);
                if (strAssemblyFile.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || strAssemblyFile.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    assem = Assembly.LoadFrom(FileHelper.GetFullFileName(strAssemblyFile));
                }
                else
                {
                    assem = Assembly.Load(strAssemblyFile);
                }
            }
            else
            {
                strAssemblyFile = strClassPath.Substring(0, strClassPath.LastIndexOf('.'));
                while (true)
                {
                    if (File.Exists(FileHelper.GetFullFileName(strAssemblyFile + ".dll")) || File.Exists(FileHelper.GetFullFileName(strAssemblyFile + ".exe")) || strAssemblyFile.LastIndexOf('.') <= -1)
                    {
                        break;
                    }
                    strAssemblyFile = strClassPath.Substring(0, strAssemblyFile.LastIndexOf('.'));
                }
                // A failed load by name is swallowed, so an unknown assembly gives a null form
                // instead of an exception.
                try
                {
                    assem = Assembly.Load(strAssemblyFile);
                }
                catch
                {
                }
            }
            if (assem == null)
            {
                return null;
            }
            Type type = assem.GetType(strClassPath);
            if (type == null)
            {
                return null;
            }
            CLForm form = null;
            string paraAry = command.Substring(kIndex + 1, command.LastIndexOf(')') - kIndex - 1).Trim();
            object[] paras = null;
            if (paraAry.Length > 0)
            {
                // Placeholder example: menuid "0301" and menuname "Orders" give @subid "03",
                // @menuid "0301", @menuname "Orders" and @vouchername "Order". menuid needs at
                // least two characters and menuname at least one.
                paraAry = paraAry.Replace("@subid", menuid.Substring(0, 2));
                paraAry = paraAry.Replace("@menuid", menuid);
                paraAry = paraAry.Replace("@menuname", menuname);
                paraAry = paraAry.Replace("@vouchername", menuname.Substring(0, menuname.Length - 1));
                paras = BuildConstructorParas(type, paraAry);
                if (paras == null)
                {
                    return null;
                }
                form = Activator.CreateInstance(type, paras) as CLForm;
            }
            else
            {
                form = Activator.CreateInstance(type) as CLForm;
            }
            // The created type is expected to be a CLForm; its Tag carries the menu id.
            form.Tag = menuid;
            return form;
        }

        /// <summary>
        /// 构建类的构造函数的参数
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="paraAry">参数列表</param>
        /// <returns></returns>
        private static object[] BuildConstructorParas(Type type, string paraAry)
        {
            string[] strparas = paraAry.Split(',');
            // One array is reused for every candidate; a failed attempt may leave partial values,
            // which the next candidate overwrites.
            object[] paras = new object[strparas.Length];
            ConstructorInfo[] constructors = type.GetConstructors();
            foreach (ConstructorInfo info in constructors)
            {
                ParameterInfo[] paramsFact = info.GetParameters();
                if (FetchParameters(paramsFact, strparas, ref paras))
                {
                    return paras;
                }
            }
            return null;
        }

        /// <summary>
        /// 构建类的方法的参数
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="methodName">方法名称</param>
        /// <param name="paraAry">参数列表</param>
        /// <param name="method">类型方法</param>
        /// <returns></returns>
        private static object[] BuildMethodParas(Type type, string methodName, string paraAry, out MethodInfo method)
        {
            string[] strparas = paraAry.Length > 0 ? paraAry.Split(',') : new string[0];
            object[] paras = new object[strparas.Length];
            MethodInfo[] methods = type.GetMethods();
            foreach (MethodInfo info in methods)
            {
                if (info.Name.Equals(methodName, StringComparison.OrdinalIgnoreCase))
                {
                    ParameterInfo[] paramsFact = info.GetParameters();
                    if (FetchParameters(paramsFact, strparas, ref paras))
                    {
                        method = info;
                        return paras;
                    }
                }
            }
            method = null;
            return null;
        }

        /// <summary>
        /// Converts the trimmed text arguments in place to the parameter types of one signature. It
        /// returns false when the counts differ or any value does not parse. Conversion is chosen
        /// by the parameter type's short Name. String is passed through. Int32, Int64, Int16,
        /// Decimal and DateTime use TryParse with the current culture. For example "12" against an
        /// Int32 parameter stores 12, while "abc" fails the signature.
        /// </summary>
        private static bool FetchParameters(ParameterInfo[] parasFact, string[] strParas, ref object[] parasResult)
        {
            // parasResult was sized from the split argument text, so this compares the parameter
            // count with the argument count.
            if (parasFact.Length == parasResult.Length)
            {
                int i = 0;
                bool blSuccess = true;
                foreach (ParameterInfo info in parasFact)
                {
                    string strPara = strParas[i].Trim();
                    switch (info.ParameterType.Name)
                    {
                        case "String":
                            #region String
                            parasResult[i] = strPara;
                            #endregion
                            break;
                        case "Int32":
                            #region Int32
                            int intValue;
                            if (int.TryParse(strPara, out intValue))
                            {
                                parasResult[i] = intValue;
                            }
                            else
                            {
                                blSuccess = false;
                            }
                            #endregion
                            break;
                        case "Int64":
                            #region Int64
                            Int64 int64Value;
                            if (Int64.TryParse(strPara, out int64Value))
                            {
                                parasResult[i] = int64Value;
                            }
                            else
                            {
                                blSuccess = false;
                            }
                            #endregion
                            break;
                        case "Int16":
                            #region Int16
                            Int16 int16Value;
                            if (Int16.TryParse(strPara, out int16Value))
                            {
                                parasResult[i] = int16Value;
                            }
                            else
                            {
                                blSuccess = false;
                            }
                            #endregion
                            break;
                        case "Decimal":
                            #region Decimal
                            decimal decValue;
                            if (decimal.TryParse(strPara, out decValue))
                            {
                                parasResult[i] = decValue;
                            }
                            else
                            {
                                blSuccess = false;
                            }
                            #endregion
                            break;
                        case "DateTime":
                            #region DateTime
                            DateTime dateValue;
                            if (DateTime.TryParse(strPara, out dateValue))
                            {
                                parasResult[i] = dateValue;
                            }
                            else
                            {
                                blSuccess = false;
                            }
                            #endregion
                            break;
                        default:
                            // Enum parameters accept only numeric text, for example "2", which
                            // Enum.Parse turns into the member with that value. A member name such
                            // as "Open" fails the signature.
                            if (info.ParameterType.IsEnum)
                            {
                                #region enum
                                int staEnumIndex;
                                if (int.TryParse(strPara, out staEnumIndex))
                                {
                                    parasResult[i] = Enum.Parse(info.ParameterType, strPara);
                                }
                                else
                                {
                                    blSuccess = false;
                                }
                                #endregion
                            }
                            else
                            {
                                #region obj
                                // Any other parameter type receives the trimmed string as it
                                // stands.
                                parasResult[i] = strPara;
                                #endregion
                            }
                            break;
                    }
                    // The first conversion failure stops the loop, so later arguments are not
                    // examined.
                    if (!blSuccess)
                    {
                        break;
                    }
                    i++;
                }
                return blSuccess;
            }
            return false;
        }

        /// <summary>
        /// 依据菜单流加载menuitem的子菜单
        /// </summary>
        /// <param name="subId"></param>
        /// <param name="para"></param>
        public static void ReloadSubMenuItem(string subId, string para)
        {
            Assembly assem = GetCurrentExecuteAssembly();
            string str = assem.FullName;
            string relName = str.Substring(0, str.IndexOf(','));
            Type type = assem.GetType(relName + ".AppRun");
            if (type != null)
            {
                MethodInfo method = type.GetMethod("ReloadModuleMenu");
                method.Invoke(null, new object[] { subId, para });
            }
        }

        /// <summary>
        /// 根据菜单流加载menuitem的子菜单
        /// </summary>
        /// <param name="subItem"></param>
        /// <returns></returns>
        public static bool StartModule(BarSubItem subItem)
        {
            BarManager barManager = subItem.Manager;
            string strSubId = subItem.Name.Substring(0, 2);
            if (strSubId.Length > 0)
            {
                try
                {
                    Grant grant = new Grant();
                    DataTable dtMenu = null;
                    bool blHasTree = false;
                    // Rows are loaded for the logged-in account and user, so the tree holds only
                    // menus this user may see.
                    grant.LoadUserMenuList(LoginInformation.AccountCode, LoginInformation.LoginUserId, strSubId, out dtMenu, out blHasTree);
                    if (dtMenu == null || dtMenu.Rows.Count == 0)
                    {
                        // The message tells the user they lack permission for the item's caption;
                        // it is raised inside the try so the cleanup below also runs.
                        throw (new Exception("你没有" + subItem.Caption + "的权限！"));
                    }
                    // BeginInit and EndInit bracket the bulk item creation on the bar manager.
                    barManager.BeginInit();
                    AppendToSubItem(dtMenu, "", 1, subItem);
                    barManager.EndInit();
                }
                catch
                {
                    // On any failure the links already added are removed before rethrowing, so a
                    // half-built menu is not left behind.
                    if (subItem.LinksPersistInfo.Count > 0)
                    {
                        subItem.LinksPersistInfo.Clear();
                    }
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// 添加菜单至菜单项
        /// </summary>
        /// <param name="tblMenu"></param>
        /// <param name="filterSql"></param>
        /// <param name="grade"></param>
        /// <param name="subItem"></param>
        public static void AppendToSubItem(DataTable tblMenu, string filterSql, int grade, BarSubItem subItem)
        {
            BarManager barManager = subItem.Manager;
            // Example filters: the top call selects "igrade=1". A folder "0301" recurses with
            // "cmenuid like '0301%' and igrade=2". That call's folder "030101" recurses with
            // "cmenuid like '0301%' and cmenuid like '030101%' and igrade=3". Children are found
            // by id prefix, so a child's id must start with its parent's id.
            DataRow[] rows = tblMenu.Select((filterSql.Length > 0 ? filterSql + " and " : "") + "igrade=" + grade, "cparentmenuid, iorder");
            if (rows.Length == 0)
            {
                return;
            }
            try
            {
                foreach (DataRow row in rows)
                {
                    if (TypeConvert.ToBool(row["bendgrade"]))
                    {
                        #region 菜单命令项
                        BarButtonItem barItem = new BarButtonItem(barManager, TypeConvert.ToString(row["cmenuname"]));
                        barItem.Name = row["cmenuid"].ToString();
                        // Each new item takes a fresh id from the bar manager before it is added
                        // to the manager's items.
                        barItem.Id = barManager.GetNewItemId();
                        barManager.Items.Add(barItem);
                        // bbegingroup decides whether the link starts a new group in the menu.
                        subItem.LinksPersistInfo.Add(new LinkPersistInfo(barItem, TypeConvert.ToBool(row["bbegingroup"])));
                        barItem.Tag = row["bshowdialog"];
                        barItem.Description = TypeConvert.ToString(row["ccommand"]);
                        #endregion
                    }
                    else
                    {
                        #region 菜单菜单项
                        BarSubItem barItem = new BarSubItem(barManager, TypeConvert.ToString(row["cmenuname"]));
                        barItem.Name = row["cmenuid"].ToString();
                        barItem.Id = barManager.GetNewItemId();
                        barManager.Items.Add(barItem);
                        subItem.LinksPersistInfo.Add(new LinkPersistInfo(barItem, TypeConvert.ToBool(row["bbegingroup"])));
                        AppendToSubItem(tblMenu, (filterSql.Length > 0 ? filterSql + " and " : "") + "cmenuid like '" + TypeConvert.ToString(row["cmenuid"]) + "%'", grade + 1, barItem);
                        #endregion
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取当前执行程序集
        /// </summary>
        /// <returns></returns>
        public static Assembly GetCurrentExecuteAssembly()
        {
            // The assembly is loaded once and cached in a static field. It is the program's entry
            // assembly, else the file named after the running process plus ".exe" in the program
            // directory (under Mono the process is named after the runtime).
            if (_currentExcuteAssembly == null)
            {
                string exeName = System.Diagnostics.Process.GetCurrentProcess().ProcessName + ".exe";
                _currentExcuteAssembly = Assembly.GetEntryAssembly() ?? Assembly.LoadFrom(Path.Combine(FileHelper.GetCurrentDirectory(), exeName));

            }
            return _currentExcuteAssembly;
        }

        #region 用户权限检查

        /// <summary>
        /// 检查用户是否有权限
        /// </summary>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static string ValidateUser(string caption)
        {
            return ValidateUser(caption, string.Empty, string.Empty, null);
        }

        /// <summary>
        /// 检查用户是否有权限
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="grantName"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static string ValidateUser(string caption, string menuId, string grantName)
        {
            return ValidateUser(caption, menuId, grantName, null);
        }

        /// <summary>
        /// 检查用户是否有权限
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="menuId"></param>
        /// <param name="grantName"></param>
        /// <param name="lstUserCode"></param>
        /// <returns></returns>
        public static string ValidateUser(string caption, string menuId, string grantName, List<string> lstUserCode)
        {
            frmUserValidate frmValidateUser = new frmUserValidate(caption, menuId, grantName, lstUserCode);
            if (frmValidateUser.IsDisposed)
            {
                return string.Empty;
            }
            else
            {
                if (frmValidateUser.ShowDialog() == DialogResult.OK)
                {
                    return frmValidateUser.LoginUserShowName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 检查用户是否有权限
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="menuId"></param>
        /// <param name="grantName"></param>
        /// <param name="lstUserCode"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static string ValidateUser(string caption, string menuId, string grantName, List<string> lstUserCode, out int userId)
        {
            userId = 0;
            frmUserValidate frmValidateUser = new frmUserValidate(caption, menuId, grantName, lstUserCode);
            if (frmValidateUser.IsDisposed)
            {
                return string.Empty;
            }
            else
            {
                if (frmValidateUser.ShowDialog() == DialogResult.OK)
                {
                    userId = frmValidateUser.LoginUserId;
                    return frmValidateUser.LoginUserShowName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion

        /// <summary>
        /// 获取工作流资源图片
        /// </summary>
        /// <param name="imgName"></param>
        /// <returns></returns>
        public static Image GetWorkFlowResourceImage(string imgName)
        {
            // A new ResourceManager is built per call over the WorkFlowResource resources in the
            // assembly that defines that type. A name with no matching resource gives null, which
            // the cast passes through as a null image.
            System.Resources.ResourceManager resmgr = new System.Resources.ResourceManager("TALVITOR.Win.DesignerWorkFlow.WorkFlowResource", typeof(TALVITOR.Win.DesignerWorkFlow.WorkFlowResource).Assembly);
            return (Image)resmgr.GetObject(imgName);
        }

        public static void WriteErrorLogToFile(string errdescript)
        {
            // Logs go to an "errorlog" folder under the program directory, created on first use.
            string folderPath = FileHelper.GetCurrentDirectory() + @"\errorlog";
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            // One file per calendar day, named by the yyyyMMdd pattern with a .txt extension, so
            // all errors from the same day share a file.
            string filePath = folderPath + @"\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            FileHelper.WriteStringToFile(filePath, errdescript, true);
        }
    }
}
