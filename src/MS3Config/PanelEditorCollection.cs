using System;
using System.Collections.Generic;
using System.Xml;
using obbeVo.Common;
using obbeVo.Diagnostics;
using obbeVo.WinForms;
using Ionic.Zip;

namespace MS3Config
{
    /// <summary>
    /// Manages the shell's panels.  Keeps the panel index MS3CPanelStates.xml and writes the chosen
    /// backgrounds into the dialog layouts of the layouts archive
    /// </summary>
    public class PanelEditorCollection : ElementRoot<PanelEditor>
    {
        public GP.Identifier GPI = new GP.Identifier("PanelEditorCollection");

        FilePath _path, _cache;
        bool _loaded;

        /// <summary>
        /// The path to the layouts archive
        /// </summary>
        public FilePath FilePath { get { return _path; } }

        /// <summary>
        /// The panel index in the cache
        /// </summary>
        FilePath IndexPath { get { return new FilePath(_cache, "MS3CPanelStates.xml"); } }

        /// <summary>
        /// Setting this property to true extracts the panel index from the archive and loads it, setting it to false drops the panels
        /// </summary>
        public override bool Expanded
        {
            get { return _loaded; }
            set
            {
                if (value && !_loaded)
                {
                    using (ZipFile Archive = new ZipFile(_path))
                    {
                        Archive["MS3CPanelStates.xml"].Extract(_cache, ExtractExistingFileAction.OverwriteSilently);
                    }
                    DeSerializeSelf();
                }
                else if (!value && _loaded)
                {
                    _children.Clear();
                    _loaded = false;
                }
            }
        }

        /// <summary>
        /// Lists built afresh on each call
        /// </summary>
        public List<PanelEditor> BackgroundPanels { get { return ByType(true); } }
        public List<PanelEditor> DialogAndPopUpPanels { get { return ByType(false); } }

        List<PanelEditor> ByType(bool Background)
        {
            List<PanelEditor> Panels = new List<PanelEditor>();
            foreach (PanelEditor PE in this)
            {
                if ((PE.Type == PanelEditor.PanelType.Background) == Background)
                    Panels.Add(PE);
            }
            return Panels;
        }

        /// <summary>
        /// Create a new PanelEditorCollection for the specified layouts archive
        /// </summary>
        /// <param name="FullPath">The path to the layouts archive</param>
        /// <param name="CachePath">The cache path to store the index and the layouts while they are written</param>
        public PanelEditorCollection(FilePath FullPath, FilePath CachePath)
        {
            Name = "Panel Editor";

            _path = FullPath;
            _cache = CachePath;
            _changed = false;
        }

        /// <summary>
        /// Removing a panel that is not in the list does nothing.
        /// </summary>
        public void Remove(PanelEditor Object) { if (ContainsChild(Object)) RemoveChild(Object); }

        public override Element CreateChild(string ClassName)
        {
            return new PanelEditor();
        }

        /// <summary>
        /// Loads the panels from the panel index in the cache
        /// </summary>
        public void DeSerializeSelf()
        {
            XmlDocument Index = new XmlDocument();
            Index.Load(IndexPath);
            DeSerializeSelf(Index.DocumentElement);
        }

        public override void DeSerializeSelf(XmlNode root, bool traverse)
        {
            base.DeSerializeSelf(root, traverse);
            _loaded = true;
        }

        /// <summary>
        /// Writes the background of each dialog and pop-up panel into its layout, then the panel index, into the layouts archive
        /// </summary>
        public void Flush()
        {
            using (new GL.Block())
            using (new GP.Block(GPI, "Saving panel layouts", 3))
            {
                try
                {
                    ZipFile Archive = new ZipFile(_path);

                    // An enabled panel shows its chosen background, a disabled one its original.
                    foreach (PanelEditor Panel in DialogAndPopUpPanels)
                    {
                        PanelEditor Background = this[Panel.Enabled ? Panel.Background.BackgroundPanelName : Panel.Background.Original];
                        if (Background == null)
                            continue;

                        FilePath Layout = new FilePath(_cache, Panel.Name);
                        Archive[Panel.Name].Extract(_cache, ExtractExistingFileAction.OverwriteSilently);
                        XmlDocument LayoutXml = new XmlDocument();
                        LayoutXml.Load(Layout);
                        foreach (PanelEditor.AttributeChange Change in Background)
                        {
                            XmlElement Node = LayoutXml.SelectSingleNode(Change.Node) as XmlElement;
                            if (Node != null)
                                Node.SetAttribute(Change.Attribute, Change.Value);
                        }
                        LayoutXml.Save(Layout);
                        Archive.UpdateFile(Layout, "");
                        Panel.Applied = Panel.Enabled;
                    }
                    GP.Inc();

                    // The index is written to the cache first, the archive takes it from there.
                    XmlDocument Index = new XmlDocument();
                    Index.AppendChild(SerializeSelf(Index.CreateElement("Root")));
                    Index.Save(IndexPath);
                    Archive.UpdateFile(IndexPath, "");
                    GP.Inc();

                    using (new GP.Block(GPI, "Writing", Archive))
                        Archive.Save();

                    // Reached only when every step succeeded. On failure the panels stay marked as changed.
                    foreach (PanelEditor Panel in this)
                        Panel.Flush();
                    _changed = false;
                    Archive.Dispose();
                }
                catch (Exception E) { GL.Post("Failed to save panel layouts", E); }
            }
        }
    }
}
