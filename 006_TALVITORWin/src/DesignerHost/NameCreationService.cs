using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace TALVITOR.Win.DesignerHost
{
    /// <summary>
    /// 组件命名：类型名首字母小写加序号，如 label1
    /// </summary>
    public class NameCreationService : INameCreationService
    {
        public string CreateName(IContainer container, Type dataType)
        {
            string baseName = dataType.Name.Substring(0, 1).ToLower() + dataType.Name.Substring(1);
            int index = 1;
            if (container != null)
            {
                while (container.Components[baseName + index] != null)
                    index++;
            }
            return baseName + index;
        }

        public bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name) || !(char.IsLetter(name[0]) || name[0] == '_'))
                return false;
            foreach (char c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                    return false;
            }
            return true;
        }

        public void ValidateName(string name)
        {
            if (!IsValidName(name))
                throw new ArgumentException("无效的组件名称：" + name);
        }
    }
}
