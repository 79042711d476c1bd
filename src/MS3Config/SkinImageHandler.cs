using System;
using obbeVo.Imaging;
using obbeVo.Common;
using obbeVo.Diagnostics;
using Ionic.Zip;
using System.Drawing;

namespace MS3Config
{
    /// <summary>
    /// Encapsulates a Bitmap Element from a SkinEditor, handling generation and maintainence of the image and thumbnail in the cache and archives
    /// </summary>
    public class SkinImageHandler : Element
    {
        FilePath _fileName;
        /// <summary>
        /// (-1,-1) means the size is unknown. Refresh then loads the image once to learn it, and
        /// SkinEditor.Flush leaves out the Size attribute while it is unknown.
        /// </summary>
        Size _imageSize = new Size(-1, -1);
        /// <summary>
        /// Thumbnails are scaled to fit this bound when loaded, so a change only affects later
        /// refreshes.
        /// </summary>
        public Size ThumbSize = new Size(128, 128);

        /// <summary>
        /// The filename of the image as specified in the index
        /// </summary>
        public FilePath FileName { get { return _fileName; } }

        /// <summary>
        /// The thumnail of the image.  If the Expanded is not true this will return null.
        /// </summary>
        public BitmapEx Thumb
        {
            get
            {
                Check();

                return _thumb;
            }
        }
        BitmapEx _thumb;

        /// <summary>
        /// The size of the image file.  This information is stored in the skin index and should be correct.  If you need to guarentee the size is up to date use GetImage and compare directly
        /// </summary>
        public Size ImageSize { get { return _imageSize; } }


        /// <summary>
        /// Returns true if the thumbnail is loaded. Setting it to true loads the thumbnail, setting it to false releases it
        /// </summary>
        public override bool Expanded { get { return _thumb != null; } set { if (value && !Expanded) Refresh(); else if (!value && Expanded) _thumb = null; } }

        /// <summary>
        /// The location of the thumbnail cache file for this image
        /// </summary>
        public FilePath ThumbPath { get { return new FilePath((Parent as SkinEditor).CachePath, FileName.WithNewExtension(".thm")); } }

        /// <summary>
        /// The location of the full size image cache file for this image
        /// </summary>
        public FilePath ImagePath { get { return new FilePath((Parent as SkinEditor).CachePath, FileName); } }

        /// <summary>
        /// Creates a new SkinImageHandler
        /// </summary>
        /// <param name="Name">The display name for this image</param>
        /// <param name="FileName">The filename of the image in cache and archive</param>
        /// <param name="Modified">The modified date if the image in the archive</param>
        /// <param name="ImageSize">The dimensions of the full size image</param>
        public SkinImageHandler(string Name, string FileName, DateTime Modified, Size ImageSize)
        {
            this.Name = Name;

            this._fileName = FileName;
            this._imageSize = ImageSize;
            _changed = false;
        }

        /// <summary>
        /// Gets the full size image.  Extracting it from the archive if not present
        /// </summary>
        public BitmapEx GetImage()
        {
            // A cache miss is filled from the skin archive, and an existing cache file is always
            // read as is.
            FilePath Image = ImagePath;
            if (!Image.Exists)
            {
                using (ZipFile Archive = new ZipFile((Parent as SkinEditor).SkinPath))
                {
                    Archive.Password = "ARCHIVE_PASSWORD_PLACEHOLDER";
                    Archive[FileName].Extract(Image.Folder, ExtractExistingFileAction.OverwriteSilently);
                }
            }

            BitmapEx bmp = new BitmapEx(Image);

            // Possibly very slow, but saves us having to validate if this info is up to date, which I consider to be danager prone
            _imageSize = bmp.Size;

            return bmp;
        }

        /// <summary>
        /// Saves a new image to the cache, and updates the thumbnail
        /// </summary>
        /// <param name="newImage"></param>
        public void SetImage(BitmapEx newImage)
        {
            _changed = true;
            _imageSize = newImage.Size;
            newImage.Save(ImagePath, System.Drawing.Imaging.ImageFormat.Bmp, true);
            if (Expanded)
                _thumb = new BitmapEx(BitmapEx.LoadScaledBitmap(ImagePath, ThumbSize), ThumbPath);
        }

        /// <summary>
        /// Updates the cached zip with changes to the thumb or source image.
        /// </summary>
        /// <param name="Archive">The zip to update with new images</param>
        public void Flush(ZipFile Archive)
        {
            // The loaded thumbnail is written to disk first so that the .thm file added to the
            // archive below matches it.
            if (Thumb != null)
                Thumb.Save(System.Drawing.Imaging.ImageFormat.Jpeg, false);

            // With no cached image the archive copy is kept and this image's changed flag stays
            // set. The image must still exist in one of the two places.
            if (!ImagePath.Exists)
            {
                if (Archive[FileName] == null)
                    throw new System.IO.FileNotFoundException(FileName + " does not exist in cache or archive");
                return;
            }
            else
            {
                // The image is added when the archive lacks it or holds an older copy. A cached
                // copy with the same or an older time is not written again.
                if (Archive[FileName] == null)
                    Archive.UpdateFile(ImagePath, "");
                else if (Archive[FileName].LastModified < ImagePath.Modified)
                    Archive.UpdateFile(ImagePath, "");
            }

            Archive.UpdateFile(ThumbPath, "");

            _changed = false;
        }

        /// <summary>
        /// Regenerates the thumbnail from the zip.
        /// </summary>
        public void Refresh() { Refresh(SkinEditor.RefreshType.Default); }

        /// <summary>
        /// Regenerates the thumbnail image
        /// </summary>
        /// <param name="type">Specifies the type of refresh operation to perform. RegenerateThumb generates a new thumbnail even if up to date, RevertImageAndThumb will reset all changes and extract from the archive</param>
        public void Refresh(SkinEditor.RefreshType type)
        {
            try
            {
                // E means extract the archived thumbnail and T means rebuild it from the archived
                // image. Each acts only alone, so if both were set neither would run.
                bool E = false, T = false;
                // Deleting the cached thumbnail first makes the checks below treat it as missing.
                if (type == SkinEditor.RefreshType.RegenerateThumb)
                    ThumbPath.Delete();

                using (ZipFile Archive = new ZipFile((Parent as SkinEditor).SkinPath))
                {
                    Archive.Password = "ARCHIVE_PASSWORD_PLACEHOLDER";

                    // A revert forces T, which deletes both cached files and extracts the image
                    // again, so local edits are lost.
                    if (type == SkinEditor.RefreshType.RevertImageAndThumb)
                    {
                        _changed = false;
                        T = true;
                    }
                    // A regenerated thumbnail is rebuilt from the archived image, unless the
                    // cached image is a newer local edit, whose thumbnail is built from it below.
                    else if (type == SkinEditor.RefreshType.RegenerateThumb)
                        T = Archive[FileName] != null && !(ImagePath.Exists && ImagePath.Modified > Archive[FileName].LastModified);
                    else if (ThumbPath.Exists)
                    {
                        if (Archive[ThumbPath.File] != null)
                        {
                            if (ThumbPath.Modified < Archive[ThumbPath.File].LastModified)
                                E = true;
                        }
                        else if (Archive[FileName] != null)
                        {
                            if (ThumbPath.Modified < Archive[FileName].LastModified)
                                T = true;
                        }
                    }
                    else if (Archive[ThumbPath.File] != null)
                    {
                        E = true;

                        if (ImagePath.Exists)
                        {
                            if (ImagePath.Modified > Archive[ThumbPath.File].LastModified)
                                E = false;
                        }
                    }
                    else if (ImagePath.Exists)
                    {
                        if (Archive[ThumbPath.File] != null)
                        {
                            if (ImagePath.Modified <= Archive[ThumbPath.File].LastModified)
                                E = true;
                        }
                    }
                    else if (Archive[FileName] != null)
                        T = true;

                        
                    if (E && !T)
                        Archive[ThumbPath.File].Extract(ThumbPath.Folder, ExtractExistingFileAction.OverwriteSilently);

                    if (T && !E)
                    {
                        ThumbPath.Delete();
                        ImagePath.Delete();
                        GetImage();
                    }
                    
                    // The index had no usable Size for this image.
                    if (_imageSize == new Size(-1, -1))
                        GetImage();

                    // A cached thumbnail file wins. Otherwise a thumbnail is scaled from the
                    // cached image and tied to ThumbPath for later saving.
                    if (ThumbPath.Exists)
                        _thumb = BitmapEx.LoadScaledBitmap(ThumbPath, ThumbSize);
                    else if (ImagePath.Exists)
                    {
                        _thumb = new BitmapEx(BitmapEx.LoadScaledBitmap(ImagePath, ThumbSize), ThumbPath);
                        // Only a thumbnail rebuilt from the archived image is written and saved
                        // into the archive at once. One built from a local edit waits for Flush.
                        if (T)
                        {
                            _thumb.Save(System.Drawing.Imaging.ImageFormat.Jpeg);
                            Archive.UpdateFile(ThumbPath, "");
                            Archive.Save();
                        }
                    }
                }
            }
            catch (Exception E) { GL.Post("Failed to refresh thumbnail", E); return; }

            // Skipped when the refresh failed, because the catch returns first.
            if (type == SkinEditor.RefreshType.RevertImageAndThumb)
                _changed = false;
        }
    }
}
