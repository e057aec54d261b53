namespace TALVITOR.Win.ImagePanel
{
    /// <summary>
    /// CLImageListPanel.AfterRemoveImage的事件处理委托
    /// </summary>
    public delegate void AfterRemoveImageHandler(object sender, AfterRemoveImageEventArgs e);
}
