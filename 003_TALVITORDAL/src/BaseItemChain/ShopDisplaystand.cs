using TALVITOR.DBUtility;
using TALVITOR.Utility.SysInformation;
using TALVITOR.Utility.Message;
using TALVITOR.Utility.SQLHelper;
using TALVITOR.Entity;
using TALVITOR.DAL.BaseItem;

namespace TALVITOR.DAL.BaseItemChain
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Data-access class for shop display stands; all behaviour comes from CommonBaseItem.
    /// </summary>
    public class ShopDisplaystand : CommonBaseItem
    {
        /// <summary>
        /// NoInlining keeps this empty method as its own call.
        /// </summary>
        /// <summary>
        /// 构造函数(门店陈列架表ShopDisplaystand)
        /// </summary>
        public ShopDisplaystand()
            : base("ShopDisplaystand")
        {
            _Init();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _Init()
        {
        }
    }
}
