/*
 * Bitmap helpers on System.Drawing that load images from files or byte arrays and copy or convert
 * them. Loaders decode from a stream and return a copy, so the stream can be closed. Same-format
 * copies lock both bitmaps and move the raw bytes in one block through NativeMethods.CopyMemory;
 * SetGray8Palette then gives 8bpp indexed results a gray ramp. Format changes redraw the image
 * through Graphics onto a fresh 24bpp or 32bpp bitmap. ConvertToGray8 passes its argument through,
 * so the gray-named methods produce 24bpp copies.
 */
namespace Keyboard.Core
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    public static class ImageUtility
    {
        /// <summary>
        /// 拷贝图像像素数据
        /// </summary>
        /// <param name="bitmap">原图</param>
        /// <returns></returns>
        public static Bitmap CloneBitmap(this Bitmap bitmap)
        {
            // The target has the source's size and format, so both locked buffers share one
            // stride. One copy of Stride × Height bytes then covers every row with its padding.
            // For example, a 10 px wide 24bpp image has 30 bytes per row padded to a stride of 32,
            // so 5 rows copy 160 bytes.
            Bitmap target = new Bitmap(bitmap.Width, bitmap.Height, bitmap.PixelFormat);

            var orgData = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            var targetData = target.LockBits(new Rectangle(Point.Empty, target.Size), ImageLockMode.ReadWrite, target.PixelFormat);

            // The copy must run while both bitmaps are locked, because Scan0 is only valid between
            // LockBits and UnlockBits.
            NativeMethods.CopyMemory(targetData.Scan0, orgData.Scan0, orgData.Stride * orgData.Height);
            bitmap.UnlockBits(orgData);
            target.UnlockBits(targetData);
            // LockBits moves only pixel data, not the palette. An 8bpp indexed copy therefore gets
            // a 0..255 gray ramp, whatever colours the source palette held.
            if (target.PixelFormat == PixelFormat.Format8bppIndexed)
                SetGray8Palette(target);
            return target;
        }

        public static Bitmap LoadBitmap(string filename)
        {
            // GDI+ needs the stream a Bitmap was decoded from to stay open for that Bitmap's
            // lifetime. Copying the pixels into a new bitmap lets the file close when this block
            // ends. FileMode.Open throws if the file does not exist.
            using (FileStream fs = new FileStream(filename, FileMode.Open))
            {
                // This bitmap is disposed once its pixels are copied.
                Bitmap org = new Bitmap(fs);
                Bitmap target = new Bitmap(org.Width, org.Height, org.PixelFormat);

                var orgData = org.LockBits(new Rectangle(Point.Empty, org.Size), ImageLockMode.ReadOnly, org.PixelFormat);
                var targetData = target.LockBits(new Rectangle(Point.Empty, target.Size), ImageLockMode.ReadWrite, target.PixelFormat);

                NativeMethods.CopyMemory(targetData.Scan0, orgData.Scan0, orgData.Stride * orgData.Height);
                org.UnlockBits(orgData);
                org.Dispose();
                target.UnlockBits(targetData);
                if (target.PixelFormat == PixelFormat.Format8bppIndexed)
                    SetGray8Palette(target);
                return target;
            }
        }

        /// <summary>
        /// Returns the very bitmap it is given, unchanged and not copied. A caller that later
        /// disposes its argument must clone the result first.
        /// </summary>
        public static Bitmap ConvertToGray8(Bitmap bitmap) => bitmap;

        /// <summary>
        /// 从 sourceBitmap 中提取 rectSource 区域
        /// </summary>
        /// <param name="sourceBitmap"></param>
        /// <param name="rectSource"></param>
        public static Bitmap GetSubBitmapFromColor2Gray(Bitmap sourceBitmap, Rectangle rectSource)
        {
            // A null source gives null. Any failure inside the try also gives null, after its
            // message is written to the console; this includes a zero-width or zero-height
            // rectSource, for which the Bitmap constructor throws.
            if (sourceBitmap == null)
                return null;

            Bitmap target = null;
            try
            {
                // This temporary is disposed when the block ends, and ConvertToGray8 returns that
                // same object, so callers receive a copy of it.
                using (Bitmap bmpSource = new Bitmap(rectSource.Width, rectSource.Height, PixelFormat.Format24bppRgb))
                {
                    using (Graphics graphics = Graphics.FromImage(bmpSource))
                    {
                        var destRect = new Rectangle(0, 0, rectSource.Width, rectSource.Height);
                        // Copies the rectSource area to the temporary's origin at one pixel per
                        // pixel, so the result is rectSource.Width × rectSource.Height.
                        graphics.DrawImage(sourceBitmap, destRect, rectSource, GraphicsUnit.Pixel);

                        target = ConvertToGray8(bmpSource).CloneBitmap();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return target;
        }

        /// <summary>
        /// Draws onto a 24bpp temporary first. ConvertToGray8 then returns that temporary, and a
        /// copy of it is returned because the using block disposes it on exit.
        /// </summary>
        public static Bitmap CloneAsGray8Bitmap(this Bitmap bitmap)
        {
            using (var tempBitmap = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb))
            {
                using (var graphics = Graphics.FromImage(tempBitmap))
                {
                    graphics.DrawImage(bitmap, Point.Empty);
                }
                // The clone keeps the temporary's format, so any source format, indexed ones
                // included, comes back as 24bpp RGB.
                return ConvertToGray8(tempBitmap).CloneBitmap();
            }
        }

        /// <summary>
        /// 拷贝图像至新的规格
        /// </summary>
        /// <param name="bitmap">原图</param>
        /// <returns></returns>
        public static Bitmap CloneAs24Bitmap(this Image bitmap)
        {
            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            Bitmap target = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb);

            // The DPI is copied so the result reports the source's physical size. The draw below
            // uses pixel units, so pixels still map one to one.
            target.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
            using (Graphics g = Graphics.FromImage(target))
            {
                // SourceCopy writes the source pixels over the target instead of blending them
                // with what is already there.
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                // The canvas is filled white before the draw. A 24bpp target has no alpha channel,
                // so the copy carries no transparency.
                g.Clear(Color.White);
                g.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
            }
            return target;
        }

        public static Bitmap CloneAs32Bitmap(this Image bitmap)
        {
            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            // The result is 32bppArgb whether the source is 32bppRgb or 32bppArgb. There is no
            // clear here, and SourceCopy copies source alpha instead of blending it.
            Bitmap target = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format32bppArgb);

            target.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
            using (Graphics g = Graphics.FromImage(target))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                g.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
            }
            return target;
        }

        /// <summary>
        /// 设置8位灰度图像颜色表
        /// </summary>
        /// <param name="bitmap">原图</param>
        public static void SetGray8Palette(Bitmap bitmap)
        {
            // Palette returns a copy, so the entries are edited on that copy and assigned back;
            // without the final assignment the bitmap keeps its old colours. Entry k becomes (k,
            // k, k), so a pixel value of 200 shows as RGB 200, 200, 200.
            ColorPalette palette = bitmap.Palette;
            for (int k = 0; k < palette.Entries.Length; k++)
            {
                palette.Entries[k] = Color.FromArgb(k, k, k);
            }
            bitmap.Palette = palette;
        }

        /// <summary>
        /// 生成一个错误提示的灰度图
        /// </summary>
        /// <param name="widht"></param>
        /// <param name="height"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static Bitmap CreateErrorGrayBitmap(int widht, int height, string text = "Error")
        {
            // Draws white text on black in the central half of the image. For 400 × 200 the layout
            // box is (100, 50, 200, 100), and DrawString wraps and clips the 100-point bold text
            // to that box. The returned bitmap is 24bpp RGB and belongs to the caller.
            var bitmap = new Bitmap(widht, height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                using (var font = new Font("Arial", 100, System.Drawing.FontStyle.Bold, GraphicsUnit.Point))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    g.Clear(Color.Black);
                    var w = bitmap.Width / 4;
                    var h = bitmap.Height / 4;
                    var rect = new Rectangle(w, h, w * 2, h * 2);
                    var format = new StringFormat
                    {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center
                    };
                    g.DrawString(text, font, Brushes.White, rect, format);
                }
            }
            ConvertToGray8(bitmap);
            SetGray8Palette(bitmap);

            return bitmap;
        }
        /// <summary>
        /// 从文件里加载位图
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Image LoadImageFromFile(string filename)
        {
            // Returns null without throwing when the file is missing or the extension check
            // rejects it. Decoding errors from Image.FromStream are not caught and still throw.
            if (!File.Exists(filename) || !filename.IsImageFileByExt())
            {
                return null;
            }

            using (var fs = File.OpenRead(filename))
            {
                using (Image org = Image.FromStream(fs))
                {
                    // The clone is returned, while the decoded original and its stream are
                    // disposed as the blocks end.
                    return (Image)org.Clone();
                }
            }
        }

        /// <summary>
        /// 尝试从文件加载图像
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="image"></param>
        /// <param name="imageSize"></param>
        /// <returns></returns>
        public static bool TryLoadImageFromFile(string filename, out Image image, out long imageSize)
        {
            // The out values are reset first, so a false result always comes with a null image and
            // a size of 0. Decoding errors throw instead of returning false.
            image = null;
            imageSize = 0;
            if (!File.Exists(filename) || !filename.IsImageFileByExt())
            {
                return false;
            }

            using (var fs = File.OpenRead(filename))
            {
                // imageSize is the file's length in bytes, not the size of the decoded pixels.
                imageSize = fs.Length;
                using (Image org = Image.FromStream(fs))
                {
                    image = (Image)org.Clone();
                }
            }
            return true;
        }

        /// <summary>
        /// 从字节数据加载图像, 返回的图像是原图的副本
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static Image LoadImageFromBytes(byte[] input)
        {
            try
            {
                // Null input and every decoding or copying failure give null, so nothing escapes
                // this method.
                if (input == null)
                    return null;
                using (var ms = new MemoryStream(input))
                {
                    using (Image org = Image.FromStream(ms))
                    {
                        return (Image)org.Clone();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 从字节数据加载图像, 返回的图像是原图的副本
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static Bitmap LoadBitmapFromBytes(byte[] input)
        {
            try
            {
                if (input == null)
                    return null;
                using (var ms = new MemoryStream(input))
                {
                    using (Image org = Image.FromStream(ms))
                    {
                        // Only Bitmap results are handled. Any other Image type throws, and the
                        // catch below turns that into null.
                        if (org is Bitmap myBitmap)
                        {
                            // An 8bpp indexed image keeps its format, and the gray palette is
                            // written into the decoded image before cloning. A 24bpp image is
                            // redrawn by CloneAs24Bitmap. Every other pixel format is block-copied
                            // by CloneBitmap in its own format.
                            if (myBitmap.PixelFormat == PixelFormat.Format8bppIndexed)
                            {
                                SetGray8Palette(myBitmap);
                                return myBitmap.Clone() as Bitmap;
                            }
                            else if (myBitmap.PixelFormat == PixelFormat.Format24bppRgb)
                            {
                                return org.CloneAs24Bitmap();
                            }
                            else
                            {
                                return myBitmap.CloneBitmap();
                            }
                        }
                        throw new NotSupportedException("仅支持Bmp格式 8/24/32位图像");
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 从文件加载图像, 返回的图像是原图的副本
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Bitmap LoadBitmapFromFile(string filename)
        {
            // Unlike the byte-array loader, this throws on undecodable data and on any format
            // other than 8bpp indexed, 24bpp and 32bpp. Only a missing file or a rejected
            // extension gives null.
            if (!File.Exists(filename) || !filename.IsImageFileByExt())
            {
                return null;
            }

            using (var fs = File.OpenRead(filename))
            {
                using (Image org = Image.FromStream(fs))
                {
                    if (org is Bitmap myBitmap)
                    {
                        if (myBitmap.PixelFormat == PixelFormat.Format8bppIndexed)
                        {
                            SetGray8Palette(myBitmap);
                            return myBitmap.Clone() as Bitmap;
                        }
                        else if (myBitmap.PixelFormat == PixelFormat.Format24bppRgb)
                        {
                            return myBitmap.CloneAs24Bitmap();
                        }
                        else if (myBitmap.PixelFormat == PixelFormat.Format32bppRgb || myBitmap.PixelFormat == PixelFormat.Format32bppArgb)
                        {
                            return myBitmap.CloneAs32Bitmap();
                        }
                        else
                        {
                            throw new NotSupportedException("暂不支持此图像格式");
                        }
                    }
                    throw new NotSupportedException("仅支持Bmp格式 8/24/32位图像");
                }
            }
        }
    }
}
