namespace TALVITOR.Entity
{
    public enum EditStatusType
    {
        Browse,
        Edit
    }
}
