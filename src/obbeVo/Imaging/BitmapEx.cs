using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using obbeVo.Common;

namespace obbeVo.Imaging
{
    /// <summary>
    /// A disposable Bitmap, optionally tied to the file it was loaded from or is saved to.
    /// Files are read through a FileStream and the bitmap copied, so no file stays open.
    /// </summary>
    public class BitmapEx : IDisposable
    {
        Bitmap _bitmap;
        FilePath _path;

        public Size Size { get { return _bitmap.Size; } }

        public BitmapEx(FilePath Path)
        {
            using (FileStream Stream = new FileStream(Path, FileMode.Open, FileAccess.Read))
            using (Image Loaded = Image.FromStream(Stream))
            {
                _bitmap = new Bitmap(Loaded);
            }
            _path = Path;
        }

        public BitmapEx(BitmapEx Source, FilePath Path)
        {
            _bitmap = Source._bitmap;
            _path = Path;
        }

        BitmapEx(Bitmap Bitmap)
        {
            _bitmap = Bitmap;
        }

        /// <summary>
        /// Loads the file scaled to fit inside Bounds, keeping its aspect, still tied to the file.
        /// </summary>
        public static BitmapEx LoadScaledBitmap(FilePath Path, Size Bounds)
        {
            using (BitmapEx Full = new BitmapEx(Path))
            {
                return new BitmapEx(Full.ResizeConstrained(Bounds), Path);
            }
        }

        /// <summary>
        /// A copy scaled to fit inside Bounds, keeping the aspect; e.g. 200x100 in 50x50 gives 50x25.
        /// </summary>
        public BitmapEx ResizeConstrained(Size Bounds)
        {
            double Scale = Math.Min((double)Bounds.Width / _bitmap.Width, (double)Bounds.Height / _bitmap.Height);
            Size NewSize = new Size(Math.Max(1, (int)Math.Round(_bitmap.Width * Scale)), Math.Max(1, (int)Math.Round(_bitmap.Height * Scale)));
            Bitmap Result = new Bitmap(NewSize.Width, NewSize.Height);
            using (Graphics G = Graphics.FromImage(Result))
            {
                G.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                G.DrawImage(_bitmap, new Rectangle(Point.Empty, NewSize));
            }
            return new BitmapEx(Result);
        }

        /// <summary>
        /// A copy centred on a canvas of CanvasSize filled with Color.
        /// </summary>
        public BitmapEx IncreaseCanvas(Size CanvasSize, Color Color)
        {
            Bitmap Result = new Bitmap(CanvasSize.Width, CanvasSize.Height);
            using (Graphics G = Graphics.FromImage(Result))
            {
                G.Clear(Color);
                G.DrawImage(_bitmap, new Rectangle((CanvasSize.Width - _bitmap.Width) / 2, (CanvasSize.Height - _bitmap.Height) / 2, _bitmap.Width, _bitmap.Height));
            }
            return new BitmapEx(Result);
        }

        public void Save(ImageFormat Format)
        {
            Save(_path, Format, true);
        }

        public void Save(ImageFormat Format, bool Overwrite)
        {
            Save(_path, Format, Overwrite);
        }

        /// <summary>
        /// With Overwrite false an existing file is left as it is.
        /// </summary>
        public void Save(FilePath Path, ImageFormat Format, bool Overwrite)
        {
            if (!Overwrite && Path.Exists)
                return;

            using (FileStream Stream = new FileStream(Path, FileMode.Create, FileAccess.Write))
            {
                _bitmap.Save(Stream, Format);
            }
        }

        public void Dispose()
        {
            _bitmap.Dispose();
        }

        public static implicit operator Bitmap(BitmapEx Bitmap)
        {
            return Bitmap._bitmap;
        }
    }
}
