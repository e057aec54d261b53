/*
 * Carries the name, record id and resource index of a removed image to AfterRemoveImage handlers;
 * all three are set once by the constructor and exposed read-only.
 */
using System;

namespace  TALVITOR.Win.ImagePanel
{
    public class AfterRemoveImageEventArgs : EventArgs
    {
        private string imageName;//图片名称
        private int resourceImageIndex;//资源管理器图片指向索引
        private int recordImageId;  //记录图片表中的记录编号（图片表为T_RECORD_IMAGE）

        /// <summary>
        /// The record id is the second argument and the resource index the third, the reverse of
        /// the field order above.
        /// </summary>
        public AfterRemoveImageEventArgs(string imageName, int recordImageId,int resourceImageIndex)
        {
            this.imageName = imageName;
            this.recordImageId = recordImageId;
            this.resourceImageIndex = resourceImageIndex;
        }

        public string ImageName
        {
            get { return imageName; }
        }

        public int RecordImageId
        {
            get { return recordImageId; }
        }

        public int ResourceImageIndex
        {
            get { return resourceImageIndex; }
        }
    }
}
