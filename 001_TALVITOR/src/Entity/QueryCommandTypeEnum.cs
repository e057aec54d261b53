namespace TALVITOR.Entity
{
    /// <summary>
    /// How a designed query runs, as stored in iCommandType.
    /// </summary>
    public enum QueryCommandTypeEnum
    {
        Text = 0,
        StoreProc = 1
    }
}
