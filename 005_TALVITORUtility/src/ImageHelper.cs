/*
 * Makes GDI+ thumbnails and same-size copies of images, which can be loaded through
 * DEncrypt.FileDEncrypt.DecryptImage, and writes bitmaps to disk with an encoder quality setting.
 * The thumbnail overloads work out a target size that keeps the aspect ratio and never enlarges
 * the image. They then create a new Bitmap, clear it to a background colour and draw the source
 * scaled into it with bicubic interpolation. The FromFile overloads load an image from a path,
 * pass it through that pipeline or redraw it at full size, and dispose the loaded image, so the
 * caller owns only the returned bitmap. The save methods pick a codec through GetDecoder by format
 * GUID, catch exceptions from saving and return false.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;


namespace TALVITOR.Utility
{
    /// <summary>
    /// Every member is static, so instances hold no state.
    /// </summary>
    public class ImageHelper
    {

        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="sourceImage">原图</param>
        /// <param name="widthOfThumbnailImage">缩略图宽度</param>
        /// <param name="backColor">绘制背景颜色</param>
        /// <returns>生成的缩略图Image</returns>
        public static System.Drawing.Image BuildThumbnailImage(System.Drawing.Image sourceImage, int widthOfThumbnailImage, System.Drawing.Color backColor)
        {

            System.Drawing.Image imgThumbnail;

            int Width = sourceImage.Width;//原始图像宽度
            int Height = sourceImage.Height;//原始图像高度
            int heightOfThumbnailImage;

            // Only the width limits the size here: the ratio of requested width to source width
            // scales both sides. For example, an 800x600 source with a width of 200 gives x = 0.25
            // and a 200x150 thumbnail. Decimal keeps the ratio exact until the casts below
            // truncate.
            decimal x = (decimal)widthOfThumbnailImage / (decimal)Width;//根据传入的缩略图宽度等比计算出图像高度

            // A ratio of 1 or more means the request is at least as wide as the source, so the
            // original size is kept and the image is never enlarged. Asking for 1000 on an
            // 800-wide source yields 800x600.
            if (x >= (decimal)1)
            {
                widthOfThumbnailImage = Width;
                heightOfThumbnailImage = Height;

            }
            else
            {
                // The int casts truncate rather than round. A 1000x333 source at width 300 gives x
                // = 0.3 and a height of 99.9, which is stored as 99.
                widthOfThumbnailImage = (int)(x * (decimal)Width);
                heightOfThumbnailImage = (int)(x * (decimal)Height);
            }



            //新建一个图像作为缩略图
            imgThumbnail = new System.Drawing.Bitmap(widthOfThumbnailImage, heightOfThumbnailImage);

            //.NET GDI+ 绘图光滑设置

            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(imgThumbnail);
            // The draw below covers the whole canvas, so this clear shows only where the source
            // has transparent or partly transparent pixels; those areas end up as backColor.
            g.Clear(backColor);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            // The destination rectangle is the whole thumbnail and the source rectangle is the
            // whole original in pixels, so the full picture is scaled in with no cropping.
            g.DrawImage(sourceImage, new System.Drawing.Rectangle(0, 0, widthOfThumbnailImage, heightOfThumbnailImage),
                      0, 0, Width, Height, System.Drawing.GraphicsUnit.Pixel);


            // Only the Graphics is released here. The new bitmap goes to the caller, who must
            // dispose it, and sourceImage stays open for its owner.
            g.Dispose();

            return imgThumbnail;
        }


        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="sourceImage">原图</param>
        /// <param name="widthOfThumbnailImage">缩略图宽度</param>
        /// <param name="heightOfThumbnailImage">缩略图高度</param>
        /// <param name="backColor">绘制背景颜色</param>
        /// <returns>生成的缩略图Image</returns>
        public static System.Drawing.Image BuildThumbnailImage(System.Drawing.Image sourceImage, int widthOfThumbnailImage, int heightOfThumbnailImage, System.Drawing.Color backColor)
        {
            System.Drawing.Image imgThumbnail; //定义一个Image对象，用来保存缩略图

            int Width = sourceImage.Width;//原始图像宽度
            int Height = sourceImage.Height;//原始图像高度

            // Both values at zero is the only case treated as no limit, and the result is then a
            // same-size copy.
            if (widthOfThumbnailImage == 0 && heightOfThumbnailImage == 0)//如果宽度和高度都为0则按图片原尺寸显示
            {
                widthOfThumbnailImage = Width;
                heightOfThumbnailImage = Height;
            }
            else
            {
                decimal x = (decimal)widthOfThumbnailImage / (decimal)Width;//宽度缩放比例
                decimal y = (decimal)heightOfThumbnailImage / (decimal)Height;//高度缩放比例

                // The smaller ratio is used so the image fits inside the requested box on both
                // axes and keeps its proportions. For example, 800x600 into 200x200 gives x = 0.25
                // and y ≈ 0.333, so Scale is 0.25 and the result is 200x150; the unused height is
                // not padded.
                decimal Scale = x <= y ? x : y;//取较小的缩放比例

                // As in the width-only overload, a box at least as large as the source on the
                // limiting axis keeps the original size.
                if (Scale >= (decimal)1)//不放大图片
                {
                    widthOfThumbnailImage = Width;
                    heightOfThumbnailImage = Height;
                }
                else
                {
                    // These are truncating casts again. Both sides use the same Scale, so the
                    // aspect ratio holds to within a pixel.
                    heightOfThumbnailImage = (int)(Scale * (decimal)Height);
                    widthOfThumbnailImage = (int)(Scale * (decimal)Width);
                }
            }

            //缩略图
            imgThumbnail = new System.Drawing.Bitmap(widthOfThumbnailImage, heightOfThumbnailImage);

            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(imgThumbnail);
            g.Clear(backColor);
            // Unlike the width-only overload, this one also sets HighQuality smoothing and
            // compositing.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            g.DrawImage(sourceImage, new System.Drawing.Rectangle(0, 0, widthOfThumbnailImage, heightOfThumbnailImage),
                       0, 0, Width, Height, System.Drawing.GraphicsUnit.Pixel);
            g.Dispose();


            return imgThumbnail;

        }

        /// <summary>
        /// 生成缩略图,默认白底
        /// </summary>
        /// <param name="sourceImage">原图</param>
        /// <param name="widthOfThumbnailImage">缩略图宽度</param>
        /// <returns>生成的缩略图Image</returns>
        public static System.Drawing.Image BuildThumbnailImage(System.Drawing.Image sourceImage, int widthOfThumbnailImage)
        {
            // Delegates to the width-only overload with a white background, so transparent areas
            // of the source come out white.
            return BuildThumbnailImage(sourceImage, widthOfThumbnailImage, System.Drawing.Color.White);
        }

        /// <summary>
        /// 将图片透明背景色
        /// </summary>
        /// <param name="sourceImage"></param>
        /// <param name="transparentColor"></param>
        /// <returns></returns>
        public static System.Drawing.Image GetTransparentImage(System.Drawing.Image sourceImage, System.Drawing.Color transparentColor)
        {
            // The cast gives a Bitmap view of the same object, not a copy. MakeTransparent
            // therefore changes the caller's image, and the returned value is that same instance.
            System.Drawing.Bitmap bmp = sourceImage as System.Drawing.Bitmap;

            // Every pixel that matches transparentColor becomes fully transparent.
            bmp.MakeTransparent(transparentColor);

            return bmp;

        }

        /// <summary>
        /// 从文件中生成指定大小且符合比例的缩略图
        /// </summary>
        /// <param name="fileName">原图片文件名称（绝对路径）</param>
        /// <param name="widthOfThumbnailImage">缩略图宽度</param>
        /// <param name="heightOfThumbnailImage">缩略图高度</param>
        /// <param name="backColor">绘制背景颜色</param>
        /// <returns></returns>
        public static System.Drawing.Image FromFile(string fileName, int widthOfThumbnailImage, int heightOfThumbnailImage, System.Drawing.Color backColor)
        {
            // Delegates with needDecrypt set to false, so the file is read directly through
            // Image.FromFile.
            return FromFile(fileName, widthOfThumbnailImage, heightOfThumbnailImage, backColor, false);
        }

        /// <summary>
        /// 从文件中生成指定大小且符合比例的缩略图,可能会解密加密图片后进行缩略
        /// </summary>
        /// <param name="fileName">原图片文件名称（绝对路径）</param>
        /// <param name="widthOfThumbnailImage">缩略图宽度</param>
        /// <param name="heightOfThumbnailImage">缩略图高度</param>
        /// <param name="backColor">绘制背景颜色</param>
        /// <param name="needDecrypt">是否需要解密</param>
        /// <returns></returns>
        public static System.Drawing.Image FromFile(string fileName, int widthOfThumbnailImage, int heightOfThumbnailImage, System.Drawing.Color backColor, bool needDecrypt)
        {
            System.Drawing.Image image = null;
            // Both branches produce an Image that this method owns and must dispose.
            if (needDecrypt)
            {
                image = DEncrypt.FileDEncrypt.DecryptImage(fileName);
            }
            else
            {
                image = System.Drawing.Image.FromFile(fileName);
            }

            // The catch only rethrows. The finally disposes the loaded image whether or not the
            // thumbnail is built, which also releases the file that Image.FromFile keeps open. The
            // returned thumbnail is a separate bitmap and stays valid.
            try
            {
                return BuildThumbnailImage(image, widthOfThumbnailImage, heightOfThumbnailImage, backColor);

            }
            catch { throw; }
            finally
            {
                image.Dispose();
            }




        }


        /// <summary>
        /// 从文件生成缩略图，默认是白色背景
        /// </summary>
        public static System.Drawing.Image FromFile(string fileName, System.Drawing.Color backColor)
        {
            // Passes needDecrypt as false and uses backColor as given.
            return FromFile(fileName, backColor, false);
        }



        /// <summary>
        /// 从文件生成缩略图
        /// </summary>
        public static System.Drawing.Image FromFile(string fileName, System.Drawing.Color backColor, bool needDecrypt)
        {
            int Height = 0;
            // When FileHelper.ExistsFile reports the file as missing, the method returns null
            // instead of throwing, so callers need to check for null.
            if (!FileHelper.ExistsFile(fileName)) return null;
            System.Drawing.Image image = null;

            System.Drawing.Image imgThumbnail;

            if (needDecrypt)
            {
                image = DEncrypt.FileDEncrypt.DecryptImage(fileName);
            }
            else
            {
                image = System.Drawing.Image.FromFile(fileName);
            }
            // Nothing is scaled here. The new bitmap takes the source's own width and height, and
            // the draw below copies the source pixel for pixel onto a background of backColor.
            int Width = image.Width;

            Height = image.Height;


            //新建一个图像作为缩略图
            imgThumbnail = new System.Drawing.Bitmap(Width, Height);

            //.NET GDI+ 绘图光滑设置

            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(imgThumbnail);
            g.Clear(backColor);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            g.DrawImage(image, new System.Drawing.Rectangle(0, 0, Width, Height),
                      0, 0, Width, Height, System.Drawing.GraphicsUnit.Pixel);
            // The loaded image is disposed straight after drawing, which releases the file, so
            // only the new bitmap is left for the caller to dispose.
            image.Dispose();
            g.Dispose();


            return imgThumbnail;
        }



        /// /// <summary>
        /// Bitmap保存为文件
        /// </summary>
        /// <param name="bmp">图片实例</param>
        /// <param name="FileName">文件名，支持png、jpg、bmp、gif、tiff格式</param>
        /// <param name="Qty">图片压缩的质量</param>
        /// <returns></returns>
        public static bool SaveImageAsFile(System.Drawing.Bitmap bmp, string FileName, long Qty)
        {
            System.Drawing.Imaging.ImageFormat format;

            // GetExtension returns the extension with its leading dot, or an empty string when
            // there is none. An empty extension is rejected here and nothing is written.
            string fileExt = Path.GetExtension(FileName);

            if (fileExt.Length == 0)
                return false;

            // Substring(1) drops the dot. The switch below compares case-sensitively, so
            // "photo.PNG" becomes "PNG", matches no case, and is saved as JPEG through the default
            // branch.
            fileExt = fileExt.Substring(1).Trim();
            switch (fileExt)
            {
                case "png":
                    format = System.Drawing.Imaging.ImageFormat.Png;
                    break;
                case "bmp":
                    format = System.Drawing.Imaging.ImageFormat.Bmp;
                    break;
                case "gif":
                    format = System.Drawing.Imaging.ImageFormat.Gif;
                    break;
                case "tif":
                    format = System.Drawing.Imaging.ImageFormat.Tiff;
                    break;
                case "wmf":
                    format = System.Drawing.Imaging.ImageFormat.Emf;
                    break;
                case "ico":
                    format = System.Drawing.Imaging.ImageFormat.Wmf;
                    break;
                // Both "jpg" and any extension not listed, including "jpeg", end up as JPEG.
                case "jpg":
                    format = System.Drawing.Imaging.ImageFormat.Jpeg;
                    break;
                default:
                    format = System.Drawing.Imaging.ImageFormat.Jpeg;
                    break;
            }


            // The result comes from the format overload, including false when saving throws.
            return SaveImageAsFile(bmp, FileName, format, Qty);



        }
        /// <summary>
        /// Bitmap保存为文件
        /// </summary>
        /// <param name="bmp">图片实例</param>
        /// <param name="FileName">文件名，支持png、jpg、bmp、gif、tiff格式</param>
        /// <param name="imgFormat">图片保存的格式</param>
        /// <param name="Qty">图片压缩的质量</param>
        /// <returns></returns>
        public static bool SaveImageAsFile(System.Drawing.Bitmap bmp, string FileName, System.Drawing.Imaging.ImageFormat imgFormat, long Qty)
        {
            //保存到文件
            try
            {
                // A single encoder parameter carries the quality value. Qty is a long, so the
                // EncoderParameter(Encoder, long) constructor is chosen.
                System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters(1);
                System.Drawing.Imaging.EncoderParameter eqty = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Qty);
                ep.Param[0] = eqty;
                // The codec comes from GetDecoder, which matches by format GUID and returns null
                // when nothing matches.
                bmp.Save(FileName, GetDecoder(imgFormat), ep);
                return true;
            }
            catch
            {
                // Any exception from building the parameters or saving is swallowed and reported
                // as false, so callers learn only that the save failed, not why.
                return false;
            }
        }

        /// <summary>
        /// Bitmap保存为JPG文件
        /// </summary>
        public static bool SaveImageAsJPEG(System.Drawing.Image img, string FileName, long Qty)
        {
            //保存到文件
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(img))
            {
                // The copy lets the Bitmap overload handle any concrete Image type. The using
                // block disposes the copy after saving, and img stays with the caller.
                return SaveImageAsJPEG(bmp, FileName, Qty);
            }

        }


        /// <summary>
        /// Bitmap保存为JPG文件
        /// </summary>
        public static bool SaveImageAsJPEG(System.Drawing.Bitmap bmp, string FileName, long Qty)
        {
            //保存到文件
            try
            {
                System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters(1);
                System.Drawing.Imaging.EncoderParameter eqty = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Qty);
                ep.Param[0] = eqty;
                // Works like SaveImageAsFile, but with JPEG fixed as the format.
                bmp.Save(FileName, GetDecoder(System.Drawing.Imaging.ImageFormat.Jpeg), ep);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// 返回MimeType对应的图片格式
        /// </summary>
        /// <param name="mimeType"></param>
        /// <returns></returns>
        private static System.Drawing.Imaging.ImageCodecInfo GetEncoder(object mimeType)
        {
            // A linear search over the installed encoders. The first one whose MimeType equals the
            // given string is returned, and null when none match. mimeType must be a string, or
            // the cast throws.
            System.Drawing.Imaging.ImageCodecInfo[] arrImageEncoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            System.Drawing.Imaging.ImageCodecInfo encoder = null;
            for (int i = 0; i < arrImageEncoders.Length; ++i)
            {
                if (arrImageEncoders[i].MimeType == (string)mimeType)
                {
                    encoder = arrImageEncoders[i];
                    break;
                }
            }
            return encoder;
        }
        /// <summary>
        /// 返回format对应的图片格式
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        private static System.Drawing.Imaging.ImageCodecInfo GetDecoder(object format)
        {
            // The same search over the installed decoders, comparing FormatID with the Guid of
            // format. format must be an ImageFormat, or the cast throws, so ImageFormat.Jpeg finds
            // the codec whose FormatID is the JPEG GUID.
            System.Drawing.Imaging.ImageCodecInfo[] arrImageDecoders = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();
            System.Drawing.Imaging.ImageCodecInfo decoder = null;
            for (int i = 0; i < arrImageDecoders.Length; ++i)
            {
                if (arrImageDecoders[i].FormatID == ((System.Drawing.Imaging.ImageFormat)format).Guid)
                {
                    decoder = arrImageDecoders[i];
                    break;
                }
            }
            return decoder;
        }
    }
}
