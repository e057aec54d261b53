namespace TALVITOR.DAL.Msg
{
    /// <summary>
    /// 发送短信事件(PhoneMessage.OnSendMessage)。处理者发送短信后设置e.Success。
    /// </summary>
    public delegate void SendPhoneMessageEventsHandler(object sender, SendPhoneMessageEvents e);
}
