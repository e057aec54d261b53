namespace TALVITOR.Utility
{
    /// <summary>
    /// TypeConvert的扩展方法写法，例如 row["bflag"].ToBool()
    /// </summary>
    public static class TypeConvertExtension
    {
        public static bool ToBool(this object value)
        {
            return TypeConvert.ToBool(value);
        }

        public static int ToInt(this object value)
        {
            return TypeConvert.ToInt(value);
        }

        public static int ToInt(this object value, int defaultValue)
        {
            return TypeConvert.ToInt(value, defaultValue);
        }
    }
}
