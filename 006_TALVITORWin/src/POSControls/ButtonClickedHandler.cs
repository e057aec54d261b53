namespace TALVITOR.Win.POSControls
{
    /// <summary>
    /// CLImageButtonList.ButtonClicked的事件处理委托
    /// </summary>
    public delegate void ButtonClickedHandler(object sender, ButtonClickedEventArgs e);
}
