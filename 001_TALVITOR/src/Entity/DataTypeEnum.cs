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
        /// Decimal number, sign allowed.
        /// </summary>
        Numeric = 2,
        DateTime = 3,
        Bool = 4,
        /// <summary>
        /// Whole number, sign allowed.
        /// </summary>
        Integer = 5,
        /// <summary>
        /// Whole number without sign.
        /// </summary>
        Int = 6,
        /// <summary>
        /// Decimal number without sign.
        /// </summary>
        Double = 7
    }
}
