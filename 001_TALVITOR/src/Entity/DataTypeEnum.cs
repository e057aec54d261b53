namespace TALVITOR.Entity
{
    /// <summary>
    /// Data type of an input box or of a designed query/base item field. The number is the
    /// idatatype code stored in the designer tables.
    /// </summary>
    public enum DataTypeEnum
    {
        String = 1,
        /// <summary>
        /// Whole number without sign.
        /// </summary>
        Int = 2,
        /// <summary>
        /// Whole number, sign allowed.
        /// </summary>
        Integer = 3,
        /// <summary>
        /// Decimal number, sign allowed.
        /// </summary>
        Numeric = 4,
        DateTime = 5,
        Bool = 6,
        /// <summary>
        /// Decimal number without sign.
        /// </summary>
        Double = 7
    }
}
