namespace TALVITOR.Entity
{
    /// <summary>
    /// Inventory type of a voucher type (inventorytype column); only its number is used.
    /// </summary>
    public enum InventoryEnum
    {
    }
}
