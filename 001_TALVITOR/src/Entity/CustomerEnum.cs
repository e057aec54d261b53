namespace TALVITOR.Entity
{
    /// <summary>
    /// Customer type of a voucher type (customertype column); only its number is used.
    /// </summary>
    public enum CustomerEnum
    {
    }
}
