using System;
using obbeVo.Common;
using Ionic.Zip;
using obbeVo.Diagnostics;
using obbeVo.WinForms;
using System.Xml;
using System.Drawing;
using obbeVo.Imaging;

namespace MS3Config
{
    /// <summary>
    /// Manages a MS3 skin.  Handles caching of images, maintaining the skin index
    /// </summary>
    public class SkinEditor : ElementRoot<SkinImageHandler>
    {
        /// <summary>
        /// Default rebuilds only stale thumbnails, RegenerateThumb discards every cached thumbnail,
        /// and RevertImageAndThumb also discards cached image edits.
        /// </summary>
        public enum RefreshType { Default, RegenerateThumb, RevertImageAndThumb }
        public GP.Identifier GPI = new GP.Identifier("SkinEditor");

        FilePath _path, _cache;
        XmlDocument _skinIndex;

        public FilePath SkinPath { get { return _path; } }
        public FilePath CachePath { get { return _cache; } }
        public XmlDocument SkinIndex { get { Check(); return _skinIndex; } }

        /// <summary>
        /// This is a linear search that returns the first match, or null. Flush calls it once per
        /// archive entry.
        /// </summary>
        public SkinImageHandler ByFileName(FilePath FileName)
        {
            foreach (SkinImageHandler SIH in this)
            {
                if (SIH.FileName == FileName) return SIH;
            }
            return null;
        }

        /// <summary>
        /// Removing an image that is not in the list does nothing.
        /// </summary>
        public void Remove(SkinImageHandler Object) { if (ContainsChild(Object)) RemoveChild(Object); }

        /// <summary>
        /// Returns true if this skin is cached and fully loaded.
        /// Setting this property to true will initialize the cache, setting it to false clears the skin image list for a reinitialization
        /// </summary>
        public override bool Expanded { get { return base.Expanded && _skinIndex != null; } set { if (value && !Expanded) InitializeIndex(); else if (!value && Expanded) { _children.Clear(); _skinIndex = null; } } }

        /// <summary>
        /// Create a new SkinEditor for the specified MS3 skin archive
        /// </summary>
        /// <param name="FullPath">The path to the MS3 skin archive</param>
        /// <param name="CachePath">The cache path to store changes to the index and cache files</param>
        public SkinEditor(string FullPath, string CachePath)
        {
            Name = "Skin Editor";

            _path = FullPath;
            _cache = CachePath;
            _changed = false;
        }

        /// <summary>
        /// Regenerates thumbnails for all children
        /// </summary>
        public void RefreshChildren() { RefreshChildren(RefreshType.Default); }

        /// <summary>
        /// Regenerates the thumbnails for all chilren
        /// </summary>
        /// <param name="type">Specifies the operation to perform. RedgenerateThump will re-create new thumbnails even if up to date, RevertImageAndThumb reverts all changes and regenerates from the archive</param>
        public void RefreshChildren(RefreshType type)
        {
            using (new GL.Block())
            using (new GP.Block(GPI, "Refreshing thumbnails", this.Count))
            {
                // A revert re-reads Index.xml from the archive and rebuilds the children, so
                // imports and renames not yet flushed are dropped before refreshing.
                if (type == RefreshType.RevertImageAndThumb)
                    InitializeIndex();

                foreach (SkinImageHandler SIH in this)
                {
                    SIH.Refresh(type);
                    GP.Inc();
                }
            }

            if (type == RefreshType.RevertImageAndThumb)
                _changed = false;
        }

        /// <summary>
        /// Imports a new image into the skin index.  Creates a new thumbnail and adds it to the index.
        /// </summary>
        /// <param name="fullPath">The full path to the image to import</param>
        /// <returns>A new SkinImageHandler.  This image will already be present in the list of children</returns>
        public SkinImageHandler Import(FilePath fullPath)
        {
            int index = -1;
            using (new GL.Block())
            using (new GP.Block(GPI, "Importing image: " + fullPath.File, 2))
            {
                try
                {
                    // Imports are always cached as .bmp. A taken name gets a suffix that builds on
                    // the last try, e.g. "a.bmp", "a 1.bmp", "a 1 2.bmp". After 99 tries the last
                    // name is used as is.
                    FilePath cache = new FilePath(CachePath, fullPath.File.WithNewExtension(".bmp"));
                    for (int i = 1; i < 100 && ByFileName(cache.File) != null; i++)
                        cache = new FilePath(cache.Folder, cache.FileWithoutExtension + " " + i.ToString() + ".bmp");

                    Size s;
                    using (BitmapEx bmp = new BitmapEx(fullPath))
                    {
                        bmp.Save(cache, System.Drawing.Imaging.ImageFormat.Bmp, true);
                        s = bmp.Size;
                    }
                    GP.Inc();

                    string Name = fullPath.FileWithoutExtension;
                    // Display names are built fresh from the source name each time: "a", "a 1", "a
                    // 2", and so on. After 99 tries the last name is kept.
                    for (int i = 1; i < 100 && this[Name] != null; Name = fullPath.FileWithoutExtension + " " + i.ToString(), i++) ;

                    index = AddChild(new SkinImageHandler(Name, cache.File, DateTime.Now, s)).Index;
                    this[index].Refresh();
                    GP.Inc();
                }
                catch (Exception E) { GL.Post("Failed to import image", E); }
            }

            // index stays -1 when any step above threw, and the failure is only logged.
            if (index != -1)
                return this[index];

            return null;
        }

        /// <summary>
        /// Initializes the skin cache for this archive.  Creates necesary children adds them to the list
        /// </summary>
        public void InitializeIndex()
        {
            using (ZipFile Archive = new ZipFile(_path))
            {
                // Extract the index
                Archive.Password = "ARCHIVE_PASSWORD_PLACEHOLDER";
                Archive["Index.xml"].Extract(CachePath, ExtractExistingFileAction.OverwriteSilently);
                _skinIndex = new XmlDocument();

                _skinIndex.Load(new FilePath(CachePath, "Index.xml"));
                _children.Clear();
                // Collecting after the old children are dropped lets their thumbnails be reclaimed
                // before new ones load.
                GC.Collect();

                // Stage one, go through the xml and add all of the elements to our list
                foreach (XmlNode Node in _skinIndex.SelectSingleNode("skin/items/item"))
                {
                    Size s = new Size(-1, -1);
                    // "320,240" becomes 320×240. Without exactly two parts the size stays unknown,
                    // and a part that is not a number throws.
                    if (Node.Attributes["Size"] != null)
                    {
                        string[] ss = Node.Attributes["Size"].Value.Split(',');

                        if (ss.Length == 2)
                        {
                            s.Width = Convert.ToInt32(ss[0]);
                            s.Height = Convert.ToInt32(ss[1]);
                        }
                    }

                    // Each node needs Name and Image attributes, and its Image must be an archive
                    // entry. Otherwise loading stops with an exception.
                    AddChild(new SkinImageHandler(Node.Attributes["Name"].Value, Node.Attributes["Image"].Value, Archive[Node.Attributes["Image"].Value].LastModified, s));
                }
            }

            _changed = false;
        }

        /// <summary>
        /// Update the skin archive with the changes made in the cache and free the cache
        /// </summary>
        public void Flush()
        {
            using (new GL.Block())
            using (new GP.Block(GPI, "Saving skin archive", 4))
            {
                ZipFile Archive = null;
                try
                {
                    // Update the index xml with any changes we have made...
                    XmlNode Node = SkinIndex.SelectSingleNode("skin/items/item");
                    // The node is rebuilt from the current children, so removed images disappear
                    // from the index.
                    Node.InnerXml = "";
                    foreach (SkinImageHandler SIH in this)
                    {
                        XmlNode BNode = Node.AppendChild(SkinIndex.CreateElement("Bitmap"));
                        (BNode.Attributes.Append(SkinIndex.CreateAttribute("Name"))).Value = SIH.Name;
                        (BNode.Attributes.Append(SkinIndex.CreateAttribute("Image"))).Value = SIH.FileName;
                        if (SIH.ImageSize.Width != -1 && SIH.ImageSize.Height != -1)
                            (BNode.Attributes.Append(SkinIndex.CreateAttribute("Size"))).Value = SIH.ImageSize.Width.ToString() + "," + SIH.ImageSize.Height.ToString();
                    }


                    // Updage the archive & clean it up
                    // This is currently quite a slow process on the device, take care that all resources are flushed as quickly as possible
                    Archive = new ZipFile(_path);
                    Archive.Password = "ARCHIVE_PASSWORD_PLACEHOLDER";

                    GP.Inc();
                    // Stepping i back makes up for the shift after each removal. Index.xml and
                    // .thm entries match no image name, so they are removed too and added again
                    // below. Thumbnails come back through SkinImageHandler.Flush for images with a
                    // cached copy.
                    for (int i = 0; i < Archive.Count; i++)
                        if (ByFileName(Archive[i].FileName) == null)
                            Archive.RemoveEntry(Archive[i--]);

                    // The archive takes the index from this file, so it must be written first.
                    SkinIndex.Save(new FilePath(_cache, "Index.xml"));
                    Archive.UpdateFile(new FilePath(_cache, "Index.xml"), "");
                    GP.Inc();

                    // This runs after the removals so each image's check for its own entry sees
                    // the trimmed archive.
                    foreach (SkinImageHandler SIH in this)
                        SIH.Flush(Archive);
                    GP.Inc();

                    GL.Post("Writing");
                    using (new GP.Block(GPI, "Writing", Archive))
                        Archive.Save();

                    // Reached only when every step succeeded. On failure the skin stays marked as
                    // changed.
                    _changed = false; // mark us as updated!
                }
                catch (Exception E) { GL.Post("Failed to pack skin archive", E); }
                finally { if (Archive != null) Archive.Dispose(); }
            }
        }
    }
}
