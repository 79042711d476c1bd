/*
 * Shows the skin images held by a SkinEditor as thumbnails in a WinForms ListView, keeping three
 * thumbnail ImageLists and a map from each ListViewItem back to its SkinImageHandler. Thumbnail
 * sizes are set once per process from the primary screen's shorter side. Each image list is built
 * lazily from the whole SkinEditor the first time it is read; Populate and UpdateItem discard and
 * rebuild them, while AddItem and RemoveItem change them in place. Each path relies on an item's
 * ImageIndex matching its position in the lists, so callers must use these methods rather than the
 * hidden base Items and image list properties, which throw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MS3Config
{
    public class SkinImageListView : ListView
    {
        /// <summary>
        /// Only ever holds the empty container made in InitializeComponent; Dispose releases it.
        /// </summary>
        private IContainer components;
        private obbeVo.WinForms.GP.Identifier GPI = new obbeVo.WinForms.GP.Identifier("SkinImageListView");

        /// <summary>
        /// Source of the handlers shown; it must be set before Populate or any thumbnail getter
        /// runs, because they enumerate it and read its Count.
        /// </summary>
        public SkinEditor SkinEditor;

        /// <summary>
        /// Null means the list has not been built yet, so the matching getter rebuilds it from
        /// SkinEditor on the next read.
        /// </summary>
        private ImageList _largeThumbs = null;
        private ImageList _mediumThumbs = null;
        private ImageList _smallThumbs = null;

        /// <summary>
        /// Read once when the class is first used, so all three thumbnail sizes stay fixed if the
        /// screen resolution changes later.
        /// </summary>
        private static Rectangle _systembounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;

        /// <summary>
        /// A square thumbnail a quarter of the screen's shorter side; for example, a 1280x1024
        /// screen gives 1024/4 = 256x256.
        /// </summary>
        private static Size _largeThumbSize = 
            _systembounds.Width > _systembounds.Height ?
            new Size(_systembounds.Height / 4, _systembounds.Height / 4) :
            new Size(_systembounds.Width / 4, _systembounds.Width / 4);

        /// <summary>
        /// The int cast truncates: a 256 large side gives 0.6 * 256 = 153.6, which becomes 153.
        /// </summary>
        private static Size _mediumThumbSize =
            new Size((int)(_largeThumbSize.Width * 0.6), (int)(_largeThumbSize.Height * 0.6));

        /// <summary>
        /// With a 256 large side, 0.3 * 256 = 76.8 truncates to 76.
        /// </summary>
        private static Size _smallThumbSize =
            new Size((int)(_largeThumbSize.Width * 0.3), (int)(_largeThumbSize.Height * 0.3));

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Maps each ListViewItem to its handler by reference; items are created here, so a key is
        /// never added twice.
        /// </summary>
        private Dictionary<ListViewItem, SkinImageHandler> _dictionary
            = new Dictionary<ListViewItem, SkinImageHandler>();

        public Dictionary<ListViewItem, SkinImageHandler> Dictionary
        {
            get
            {
                return _dictionary;
            }
        }

        public SkinImageListView()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Hiding with new only hides the member when the control is used through a
        /// SkinImageListView reference; code inside this class reaches the real collection through
        /// base.Items.
        /// </summary>
        new public ListView.ListViewItemCollection Items
        {
            get
            {
                throw new System.NotSupportedException
                    ("Use methods local to " +
                    this.ToString() +
                    " for manipulating collection.");
            }
            set
            {
                throw new System.NotSupportedException
                    ("Use methods local to " +
                    this.ToString() +
                    " for manipulating collection.");
            }
        }
        /// <summary>
        /// The lists must stay in step with item positions, so outside assignment is blocked;
        /// internally base.LargeImageList is used.
        /// </summary>
        new public ImageList LargeImageList
        {
            get
            {
                throw new System.NotSupportedException
                    ("LargeImageList is maintained automatically.");
            }
            set
            {
                throw new System.NotSupportedException
                    ("LargeImageList is maintained automatically.");
            }
        }
        new public ImageList SmallImageList
        {
            get
            {
                throw new System.NotSupportedException
                    ("SmallImageList is maintained automatically.");
            }
            set
            {
                throw new System.NotSupportedException
                    ("SmallImageList is maintained automatically.");
            }
        }
        /// <summary>
        /// Builds on first read: each handler's Thumb is resized to fit the size and then padded to
        /// exactly that size with the control's BackColor, so that every entry matches ImageSize.
        /// Entry i is the i-th handler in SkinEditor's enumeration order.
        /// </summary>
        public ImageList LargeThumbs
        {
            get
            {
                if (_largeThumbs == null)
                {
                    using (new obbeVo.WinForms.GP.Block(
                        GPI,
                        "Generating large thumbnails",
                        SkinEditor.Count))
                    {
                        _largeThumbs = new ImageList();
                        _largeThumbs.ImageSize = _largeThumbSize;

                        foreach (SkinImageHandler iter in SkinEditor)
                        {
                            _largeThumbs.Images.Add(
                                (Image)iter.Thumb
                                    .ResizeConstrained(_largeThumbSize)
                                    .IncreaseCanvas(_largeThumbSize, BackColor));
                            obbeVo.WinForms.GP.Inc();
                        }
                    }
                }

                return _largeThumbs;
            }
        }
        /// <summary>
        /// Medium thumbnails use the same build as LargeThumbs. This list is never assigned to the
        /// base control, so it is built only when MediumThumbs is read or an item is added or
        /// removed.
        /// </summary>
        public ImageList MediumThumbs
        {
            get
            {
                if (_mediumThumbs == null)
                {
                    using (new obbeVo.WinForms.GP.Block(
                        GPI,
                        "Generating medium thumbnails",
                        SkinEditor.Count))
                    {
                        _mediumThumbs = new ImageList();
                        _mediumThumbs.ImageSize = _mediumThumbSize;

                        foreach (SkinImageHandler iter in SkinEditor)
                        {
                            _mediumThumbs.Images.Add(
                                (Image)iter.Thumb
                                    .ResizeConstrained(_mediumThumbSize)
                                    .IncreaseCanvas(_mediumThumbSize, BackColor));
                            obbeVo.WinForms.GP.Inc();
                        }
                    }
                }

                return _mediumThumbs;
            }
        }
        public ImageList SmallThumbs
        {
            get
            {
                if (_smallThumbs == null)
                {
                    using (new obbeVo.WinForms.GP.Block(
                        GPI,
                        "Generating small thumbnails",
                        SkinEditor.Count))
                    {
                        _smallThumbs = new ImageList();
                        _smallThumbs.ImageSize = _smallThumbSize;

                        foreach (SkinImageHandler iter in SkinEditor)
                        {
                            _smallThumbs.Images.Add(
                                (Image)iter.Thumb
                                    .ResizeConstrained(_smallThumbSize)
                                    .IncreaseCanvas(_smallThumbSize, BackColor));
                            obbeVo.WinForms.GP.Inc();
                        }
                    }
                }

                return _smallThumbs;
            }
        }

        /// <summary>
        /// Rebuilds the whole view from SkinEditor, wrapped in BeginUpdate and EndUpdate so the
        /// control redraws once.
        /// </summary>
        public void Populate()
        {
            BeginUpdate();

            using (new obbeVo.Diagnostics.GL.Block())
            using (new obbeVo.WinForms.GP.Block(
                GPI,
                "Populating image list",
                GPI, GPI))
            {
                using (new obbeVo.WinForms.GP.Block(
                        GPI,
                        "",
                        1))
                    SkinEditor.Expanded = true;

                using (new obbeVo.WinForms.GP.Block(
                        GPI,
                        "",
                        SkinEditor.Count))
                {
                    // The map, the items and all three lists are cleared together, so no stale
                    // item can point at an image from an earlier list.
                    _dictionary.Clear();
                    base.Items.Clear();
                    foreach (ImageList thumbs in new[] { _largeThumbs, _mediumThumbs, _smallThumbs })
                        if (thumbs != null) thumbs.Dispose();
                    _largeThumbs = null;
                    _mediumThumbs = null;
                    _smallThumbs = null;
                    // Reading LargeThumbs and SmallThumbs after nulling the fields forces both
                    // lists to be rebuilt from the current SkinEditor contents.
                    base.LargeImageList = LargeThumbs;
                    base.SmallImageList = SmallThumbs;
                    foreach (SkinImageHandler iter in SkinEditor)
                    {
                        ListViewItem newitem = new ListViewItem(iter.Name);
                        _dictionary[newitem] = iter;
                        // Items are added in the same enumeration order the getters used, so an
                        // item's Index equals its ImageIndex; for example, the third handler gets
                        // item 2 and thumbnail 2.
                        base.Items.Add(newitem).ImageIndex = newitem.Index;
                        obbeVo.WinForms.GP.Inc();
                    }
                }
            }

            EndUpdate();
        }

        public int Count
        {
            get
            {
                return base.Items.Count;
            }
        }

        /// <summary>
        /// True only when exactly one item is selected; with none or several selected, Selected and
        /// SelectedValue return null.
        /// </summary>
        public bool HasSelection
        {
            get
            {
                return SelectedIndices.Count == 1;
            }
        }

        public ListViewItem Selected
        {
            get
            {
                if (!HasSelection)
                    return null;
                else
                    return base.Items[SelectedIndices[0]];
            }
        }

        public SkinImageHandler SelectedValue
        {
            get
            {
                if (!HasSelection)
                    return null;
                else
                    return _dictionary[base.Items[SelectedIndices[0]]];
            }
        }

        /// <summary>
        /// Copies the handler's current name onto the item and rebuilds every thumbnail list from
        /// SkinEditor rather than replacing one image. Throws KeyNotFoundException if the item is
        /// not in the map.
        /// </summary>
        public void UpdateItem(ListViewItem item)
        {
            using (new obbeVo.WinForms.GP.Block(
                GPI,
                "",
                SkinEditor.GPI,
                SkinEditor.GPI))
            {
                BeginUpdate();
                SkinImageHandler handle = _dictionary[item];
                item.Text = handle.Name;

                foreach (ImageList thumbs in new[] { _largeThumbs, _mediumThumbs, _smallThumbs })
                    if (thumbs != null) thumbs.Dispose();
                _largeThumbs = null;
                _mediumThumbs = null;
                _smallThumbs = null;
                base.LargeImageList = LargeThumbs;
                base.SmallImageList = SmallThumbs;
                EndUpdate();
            }
        }

        /// <summary>
        /// Appends one thumbnail to each of the three lists, so all three grow to the same length
        /// and the new item's ImageIndex is the last position. A null handler is ignored and
        /// returns null.
        /// </summary>
        public SkinImageHandler AddItem(SkinImageHandler item)
        {
            if (item == null)
                return null;

            BeginUpdate();
            LargeThumbs.Images.Add(
                            (Image)item.Thumb
                                .ResizeConstrained(_largeThumbSize)
                                .IncreaseCanvas(_largeThumbSize, BackColor));
            MediumThumbs.Images.Add(
                            (Image)item.Thumb
                                .ResizeConstrained(_mediumThumbSize)
                                .IncreaseCanvas(_mediumThumbSize, BackColor));
            SmallThumbs.Images.Add(
                            (Image)item.Thumb
                                .ResizeConstrained(_smallThumbSize)
                                .IncreaseCanvas(_smallThumbSize, BackColor));
            ListViewItem newitem = new ListViewItem(item.Name);
            newitem.ImageIndex = _largeThumbs.Images.Count - 1;
            base.Items.Add(newitem);
            _dictionary.Add(newitem, item);
            EndUpdate();
            return item;
        }

        /// <summary>
        /// Removes the item's image at the same index from all three lists. Each later item's
        /// ImageIndex is then lowered by one so it still points at its own image; for example, with
        /// items 0 to 3, removing item 1 moves items 2 and 3 to images 1 and 2.
        /// </summary>
        public void RemoveItem(ListViewItem item)
        {
            if (item == null)
                return;

            BeginUpdate();
            LargeThumbs.Images.RemoveAt(item.ImageIndex);
            MediumThumbs.Images.RemoveAt(item.ImageIndex);
            SmallThumbs.Images.RemoveAt(item.ImageIndex);
            // Runs before the item itself is removed, because item.Index is needed to find where
            // the later items start.
            for (int iter = item.Index + 1; iter < base.Items.Count; ++iter)
                base.Items[iter].ImageIndex--;
            _dictionary.Remove(item);
            base.Items.Remove(item);
            EndUpdate();
        }

        /// <summary>
        /// Adds nothing to the base painting; drawing is left entirely to ListView.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
    }
}
