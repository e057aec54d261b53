namespace TALVITOR.Entity
{
    /// <summary>
    /// Kind of a work flow, stored in FlowType / FLOW_TYPE.
    /// </summary>
    public enum WorkFlowType
    {
        Normal = 0,
        BillFlow = 1,
        Module = 2,
        /// <summary>
        /// The user's desktop ("0#"); WorkFlowApply looks it up as FLOW_TYPE=10.
        /// </summary>
        MY_DESKTOP = 10
    }
}
