namespace TALVITOR.Entity
{
    /// <summary>
    /// Price types. The number is the price code stored in iPriceStyle and sys_usergrant and sent
    /// to the price procedures as @PriceType, so each member keeps the number in its name (the
    /// price list of the voucher type screen: 1 purchase, 2 sale, 3 outsourcing, 4 rework,
    /// 7 compensation, 8 retail settlement).
    /// </summary>
    public enum PriceEnum
    {
        Price_1 = 1,
        Price_2 = 2,
        Price_3 = 3,
        Price_4 = 4,
        Price_7 = 7,
        Price_8 = 8
    }
}
