namespace TALVITOR.Entity
{
    /// <summary>
    /// Program modules; ModuleHelper maps each one to its sub system id.
    /// </summary>
    public enum ModuleEnum
    {
        None,
        Base,
        Report,
        OA,
        Customer,
        Supplier,
        Warehouse,
        Products,
        Accounting,
        CostCenter,
        Project,
        Pos,
        Consumer,
        KPI,
        Interface,
        Fixed,
        POSWinService
    }
}
