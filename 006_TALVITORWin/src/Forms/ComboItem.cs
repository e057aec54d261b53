namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 下拉框的选项：显示名称，保存编码。
    /// </summary>
    public class ComboItem
    {
        private string _itemCode;
        private string _itemName;

        public ComboItem(string itemCode, string itemName)
        {
            _itemCode = itemCode;
            _itemName = itemName;
        }

        /// <summary>
        /// 选项的编码，选中后写入数据行
        /// </summary>
        public string ItemCode
        {
            get { return _itemCode; }
        }

        /// <summary>
        /// The combo box shows the name.
        /// </summary>
        public override string ToString()
        {
            return _itemName;
        }
    }
}
