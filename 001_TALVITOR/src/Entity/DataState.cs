namespace TALVITOR.Entity
{
    /// <summary>
    /// State of a row written to the operation log (BaseData.InsertLog).
    /// </summary>
    public enum DataState
    {
        None,
        Insert,
        Update,
        Delete
    }
}
