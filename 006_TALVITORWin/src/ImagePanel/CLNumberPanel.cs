using System.Windows.Forms;

namespace TALVITOR.Win.ImagePanel
{
    /// <summary>
    /// 多选图片时显示已选编号的面板：每个编号一个CLNumberLabel，按编号从小到大排列
    /// </summary>
    public class CLNumberPanel : FlowLayoutPanel
    {
        public CLNumberPanel()
        {
            this.AutoScroll = true;
        }

        /// <summary>
        /// 添加一个编号，已有的同号标签先移除
        /// </summary>
        /// <param name="number">编号</param>
        /// <param name="imageName">编号所绑定的图片名称</param>
        public void AddItem(int number, string imageName)
        {
            RemoveItem(number);
            CLNumberLabel label = new CLNumberLabel();
            label.SetNumber(number, imageName);
            label.Margin = new Padding(1);
            // The label goes before the first larger number, so the row stays in order.
            int index = 0;
            while (index < this.Controls.Count && ((CLNumberLabel)this.Controls[index]).Number < number)
            {
                index++;
            }
            this.Controls.Add(label);
            this.Controls.SetChildIndex(label, index);
        }

        /// <summary>
        /// 移除一个编号，编号不存在时不做处理
        /// </summary>
        public void RemoveItem(int number)
        {
            foreach (CLNumberLabel label in this.Controls)
            {
                if (label.Number == number)
                {
                    this.Controls.Remove(label);
                    label.Dispose();
                    return;
                }
            }
        }
    }
}
