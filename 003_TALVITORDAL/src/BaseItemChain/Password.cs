namespace TALVITOR.DAL.BaseItemChain
{
    /// <summary>
    /// 门店用户密码
    /// </summary>
    public static class Password
    {
        /// <summary>
        /// 编辑用户时密码框显示的占位值，传回此值表示密码没有修改
        /// </summary>
        public const string ClientChangePassword = "\u0001ClientChangePassword";
    }
}
