namespace TALVITOR.Utility.Camera
{
    /// <summary>
    /// 摄像头分辨率，宽和高相同即相等
    /// </summary>
    public class Resolution
    {
        public Resolution(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public override bool Equals(object obj)
        {
            Resolution other = obj as Resolution;
            return other != null && other.Width == Width && other.Height == Height;
        }

        public override int GetHashCode()
        {
            return Width * 31 + Height;
        }

        public override string ToString()
        {
            return Width + "x" + Height;
        }
    }
}
