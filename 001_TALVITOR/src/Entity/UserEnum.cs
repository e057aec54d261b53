namespace TALVITOR.Entity
{
    /// <summary>
    /// Grade of the logged in user, lowest first. Normal is 1, the grade before login.
    /// </summary>
    public enum UserEnum
    {
        EasyUser = 0,
        Normal = 1,
        Admin = 2,
        SuperAdmin = 3
    }
}
