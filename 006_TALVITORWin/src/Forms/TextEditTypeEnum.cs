namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// CLButtonEdit内部使用的编辑控件类型(AsTextEditType)。
    /// </summary>
    public enum TextEditTypeEnum
    {
        TextEdit,
        ButtonEdit,
        ComboBoxEdit,
        DateEdit,
        MemoEdit,
        TimeEdit,
        ColorEdit,
        ImageComboBoxEdit,
        LookUpEdit,
        PictureEdit,
        CheckedComboBox,
        CalcEdit,
        FontEdit
    }
}
