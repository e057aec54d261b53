namespace TALVITOR.Entity
{
    /// <summary>
    /// A column for SQLTableManager to create or alter.
    /// </summary>
    public struct SQLTableColumn
    {
        public string colname;
        public string datatype;
        /// <summary>
        /// Length; 0 or less leaves it out.
        /// </summary>
        public int size;
        public int scale;
        public bool allownull;
        public bool identity;
        /// <summary>
        /// Default value as SQL text; null for none.
        /// </summary>
        public string defaultvalue;
    }
}
