namespace TALVITOR.Report
{
    /// <summary>
    /// 单元格文本的水平对齐方式，数值与打印格式表中的 itextalign 一致（0 左，1 中，2 右）
    /// </summary>
    public enum TextAlignEnum
    {
        Left,
        Center,
        Right
    }
}
