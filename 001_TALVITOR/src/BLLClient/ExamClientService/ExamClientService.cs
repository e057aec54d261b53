namespace TALVITOR.BLLClient.ExamClientService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void LoadBaseItemUpdateNewDataByVersionCompletedEventHandler(object sender, LoadBaseItemUpdateNewDataByVersionCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void LoadCourseVedioInfoCompletedEventHandler(object sender, LoadCourseVedioInfoCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void LoadOutlineImageListCompletedEventHandler(object sender, LoadOutlineImageListCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void GetRegistCodeByUserIdCompletedEventHandler(object sender, GetRegistCodeByUserIdCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void GetSerialCodeCompletedEventHandler(object sender, GetSerialCodeCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void CreateRegistCodeSaleOrderCompletedEventHandler(object sender, CreateRegistCodeSaleOrderCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void DeleteRegistCodeSaleOrderCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void AuditRegistCodeSaleOrderCompletedEventHandler(object sender, AuditRegistCodeSaleOrderCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void GetRegistCodeFromSaleOrderCompletedEventHandler(object sender, GetRegistCodeFromSaleOrderCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void ResetPasswrodByPhoneCompletedEventHandler(object sender, ResetPasswrodByPhoneCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void RegistSerialCodeByAgentIdCompletedEventHandler(object sender, RegistSerialCodeByAgentIdCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void LoadAgentInfoCompletedEventHandler(object sender, LoadAgentInfoCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.8745")]
    public delegate void LoadNewCourseVedioCompletedEventHandler(object sender, LoadNewCourseVedioCompletedEventArgs e);
}
