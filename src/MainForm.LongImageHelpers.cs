/*
 * Sorts file lists by creation time and stamps a copy of an image with a picture or text
 * watermark, saved as JPEG. Both watermark methods draw on a new Bitmap copied from the source, so
 * the passed image is left as it was. They place the mark with WaterMarkPosition from the image
 * and mark sizes, then pass the copy to SaveJpeg with the caller's quality.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PPTZHLantenor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// 按文件创建时间排序，最早的在前
        /// </summary>
        private void SortAsFileCreationTime(ref FileInfo[] arrFi)
        {
            // Array.Sort reorders the caller's array in place and is not stable, so files with
            // equal creation times may come out in either order.
            Array.Sort(arrFi, (x, y) => x.CreationTime.CompareTo(y.CreationTime));
        }

        /// <summary>
        /// 加图片水印，另存为 JPEG
        /// </summary>
        /// <param name="img">原图</param>
        /// <param name="filename">保存路径</param>
        /// <param name="watermarkFilename">水印图片路径</param>
        /// <param name="watermarkStatus">位置 1-9：九宫格从左到右、从上到下，9 为右下</param>
        /// <param name="quality">JPEG 质量 0-100</param>
        /// <param name="watermarkTransparency">透明度 1-10：水印不透明度的十分之几</param>
        public void ImageWaterMarkPic(Image img, string filename, string watermarkFilename, int watermarkStatus, int quality, int watermarkTransparency)
        {
            // The watermark file's stream stays open until the mark is drawn, because an image
            // from Image.FromStream needs its stream while it is used.
            using (Bitmap bitmap = new Bitmap(img))
            using (Graphics graphic = Graphics.FromImage(bitmap))
            using (FileStream fs = new FileStream(watermarkFilename, FileMode.Open, FileAccess.Read))
            using (Image picture = Image.FromStream(fs))
            // 先转成 32 位位图：libgdiplus 对 24 位水印按透明度调暗而不是混合
            using (Bitmap watermark = new Bitmap(picture))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                // Matrix33 scales each pixel's alpha, so transparency 3 gives 0.3 and draws the
                // mark at 30% of its own opacity; 10 draws it as is.
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = watermarkTransparency / 10f }, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                Point position = WaterMarkPosition(bitmap.Size, watermark.Size, watermarkStatus);
                graphic.DrawImage(watermark, new Rectangle(position, watermark.Size), 0, 0, watermark.Width, watermark.Height, GraphicsUnit.Pixel, attributes);
                SaveJpeg(bitmap, filename, quality);
            }
        }

        /// <summary>
        /// 加文字水印，另存为 JPEG
        /// </summary>
        /// <param name="img">原图</param>
        /// <param name="filename">保存路径</param>
        /// <param name="watermarkText">水印文字</param>
        /// <param name="watermarkStatus">位置 1-9：九宫格从左到右、从上到下，9 为右下</param>
        /// <param name="quality">JPEG 质量 0-100</param>
        /// <param name="fontname">字体</param>
        /// <param name="fontsize">字号</param>
        public void ImageWaterMarkText(Image img, string filename, string watermarkText, int watermarkStatus, int quality, string fontname, int fontsize)
        {
            using (Bitmap bitmap = new Bitmap(img))
            using (Graphics graphic = Graphics.FromImage(bitmap))
            using (System.Drawing.Font font = new System.Drawing.Font(fontname, fontsize))
            using (SolidBrush shadow = new SolidBrush(Color.FromArgb(153, 0, 0, 0)))
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(153, 255, 255, 255)))
            {
                // Size.Ceiling rounds the float text size up, so the box used for placing is never
                // smaller than the drawn text.
                Point position = WaterMarkPosition(bitmap.Size, Size.Ceiling(graphic.MeasureString(watermarkText, font)), watermarkStatus);
                // 黑色阴影上再写白字，深浅背景上都看得清
                graphic.DrawString(watermarkText, font, shadow, position.X + 1, position.Y + 1);
                graphic.DrawString(watermarkText, font, brush, position.X, position.Y);
                SaveJpeg(bitmap, filename, quality);
            }
        }

        /// <summary>
        /// 水印在九宫格中的左上角坐标，离图片边缘 10 像素
        /// </summary>
        private static Point WaterMarkPosition(Size image, Size mark, int watermarkStatus)
        {
            // Each axis has three offsets: 10, centred, and 10 from the far edge. A 1000x800 image
            // with a 200x100 mark gives x {10, 400, 790} and y {10, 350, 690}.
            int[] x = { 10, (image.Width - mark.Width) / 2, image.Width - mark.Width - 10 };
            int[] y = { 10, (image.Height - mark.Height) / 2, image.Height - mark.Height - 10 };
            // Status minus one gives the column by remainder and the row by quotient: 9 gives
            // column 2, row 2, the bottom-right (790, 690) above, and 4 gives column 0, row 1.
            // Values outside 1 to 9 throw IndexOutOfRangeException.
            return new Point(x[(watermarkStatus - 1) % 3], y[(watermarkStatus - 1) / 3]);
        }

        private static void SaveJpeg(Image image, string filename, int quality)
        {
            // First throws InvalidOperationException when no installed encoder has the JPEG format
            // GUID.
            ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid);
            using (EncoderParameters parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                image.Save(filename, jpeg, parameters);
            }
        }
    }
}
