namespace TALVITOR.Entity
{
    /// <summary>
    /// Record navigation of the item and voucher screens.
    /// </summary>
    public enum MoveTypeEnum
    {
        MoveFirst,
        MovePrevious,
        MoveNext,
        MoveLast,
        /// <summary>
        /// The record after the deleted one, or the one before it when there is none after.
        /// </summary>
        MoveAfterDelete
    }
}
