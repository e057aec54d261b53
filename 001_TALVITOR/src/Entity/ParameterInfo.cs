namespace TALVITOR.Entity
{
    /// <summary>
    /// One parameter item of a designed query.
    /// </summary>
    public class ParameterInfo
    {
        public ParameterInfo(string paraType, string itemName, string itemValue)
        {
            ParaType = paraType;
            ItemName = itemName;
            ItemValue = itemValue;
        }

        public string ParaType { get; set; }
        public string ItemName { get; set; }
        public string ItemValue { get; set; }
    }
}
