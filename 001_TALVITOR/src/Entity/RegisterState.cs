namespace TALVITOR.Entity
{
    /// <summary>
    /// State of a login seat, stored in TBPUBLOGIN.C_STATE (RegisterUser counts C_STATE = 1 as
    /// an active seat).
    /// </summary>
    public enum RegisterState
    {
        RegisterSucceedActive = 1,
        RegisterExceptionOver = 2
    }
}
