namespace TALVITOR.Entity
{
    /// <summary>
    /// Edit state of an item screen: Nothing while browsing, Add for a new item, Edit while
    /// changing one.
    /// </summary>
    public enum OrderStatusEnum
    {
        Nothing,
        Add,
        Edit
    }
}
