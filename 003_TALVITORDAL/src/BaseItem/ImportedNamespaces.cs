// Namespaces that the BaseItem and BaseItemChain files import but take no type from; they are
// declared here so that those using directives resolve.
namespace TALVITOR.Entity.BaseItem { }
namespace TALVITOR.Entity.BaseItemChain { }
namespace TALVITOR.DAL.Base { }
namespace TALVITOR.DBUtility.Common { }
namespace TALVITOR.DBUtility.CommonDB { }
namespace TALVITOR.DBUtility.Provider { }
namespace TALVITOR.Utility.Config { }
namespace TALVITOR.Utility.Message { }
namespace TALVITOR.Utility.SQLHelper { }
namespace TALVITOR.Utility.SysInformation { }
