/*
 * A ListView that lists the background panels of a PanelEditorCollection and maps each item to its
 * PanelEditor in a private dictionary. Through this type, the inherited Items and image-list
 * properties are hidden and throw. Callers therefore use Populate, AddItem, UpdateItem and
 * RemoveItem, which keep base.Items and the dictionary in step. Populate needs SkinImageListView,
 * SkinEditor and PanelEditorCollection assigned first. Each item's thumbnail comes from
 * GetImageIndex, which resolves the panel's first entry through SkinEditor.
 */
using System.ComponentModel;
using System.Windows.Forms;
using obbeVo.Diagnostics;
using obbeVo.WinForms;
using System.Collections.Generic;
using System;

namespace MS3Config {
	public class BackgroundPanelListView : ListView {
		/// <summary>
		/// Must be set before Populate, which takes its LargeThumbs and MediumThumbs as the
		/// control's image lists.
		/// </summary>
		public SkinImageListView SkinImageListView;
		/// <summary>
		/// Used by GetImageIndex to turn a panel's first attribute value into a SkinImageHandler,
		/// whose Index selects the thumbnail.
		/// </summary>
		public SkinEditor SkinEditor;
		/// <summary>
		/// Source of the listed panels; Populate expands it and reads its BackgroundPanels.
		/// </summary>
		public PanelEditorCollection PanelEditorCollection;

		new private System.ComponentModel.IContainer components;

		private GP.Identifier GPI = new GP.Identifier("BackgroundPanelListView");
		/// <summary>
		/// Key is the list item, value the panel it shows; GetImageIndex, UpdateItem and
		/// SelectedValue all look items up here.
		/// </summary>
		private Dictionary<ListViewItem, PanelEditor> _dictionary = new Dictionary<ListViewItem, PanelEditor>();
		public Dictionary<ListViewItem, PanelEditor> Dictionary {
			get {
				return _dictionary;
			}
		}

		public BackgroundPanelListView() {
			this.InitializeComponent();
		}
		#region Local managment
		/// <summary>
		/// Hidden so code typed as this class cannot add items that lack a dictionary entry;
		/// members here use base.Items instead.
		/// </summary>
		new public ListView.ListViewItemCollection Items {
			get { throw new NotSupportedException("Use methods local to " + this.ToString() + " for manipulating collection."); }
			set { throw new NotSupportedException("Use methods local to " + this.ToString() + " for manipulating collection."); }
		}
		/// <summary>
		/// The image lists are assigned only by Populate from SkinImageListView, so outside reads
		/// and writes through this type are refused.
		/// </summary>
		new public ImageList LargeImageList {
			get { throw new NotSupportedException("LargeImageList is maintained automatically."); }
			set { throw new NotSupportedException("LargeImageList is maintained automatically."); }
		}
		new public ImageList SmallImageList {
			get { throw new NotSupportedException("SmallImageList is maintained automatically."); }
			set { throw new NotSupportedException("SmallImageList is maintained automatically."); }
		}

		/// <summary>
		/// Clears both the list and the dictionary, then rebuilds them; the image lists are set
		/// before any item is added so the indexes from GetImageIndex refer to them. GP.Inc is
		/// called once per panel.
		/// </summary>
		public void Populate() {
			using (new GL.Block()) {
				using (new GP.Block(this.GPI, "Populating image list", this.GPI, this.GPI)) {
					using (new GP.Block(this.GPI, "", 1)) {
						this.PanelEditorCollection.Expanded = true;
					}
					using (new GP.Block(this.GPI, "", PanelEditorCollection.Count)) {
						_dictionary.Clear();
						base.Items.Clear();
						base.LargeImageList = this.SkinImageListView.LargeThumbs;
						base.SmallImageList = this.SkinImageListView.MediumThumbs;
						foreach (PanelEditor panel in this.PanelEditorCollection.BackgroundPanels) {
							switch (true) {
								default: {
										ListViewItem lvi = new ListViewItem();
										lvi.Text = panel.Name;
										// The entry must exist before GetImageIndex runs, since a
										// missing key makes it return -1.
										_dictionary[lvi] = panel;
										base.Items.Add(lvi);
										int i;
										if ((i = GetImageIndex(lvi)) != -1) {
											lvi.ImageIndex = i;
										}
										break;
									}
							}
							GP.Inc();
						}
					}
				}
			}
		}

		public int Count {
			get {
				return base.Items.Count;
			}
		}
		public bool HasSelection {
			get {
				// True only for exactly one selected item; zero or several selected items both
				// count as no selection.
				return this.SelectedIndices.Count == 1;
			}
		}
		/// <summary>
		/// The switch(true) with only a default case serves as a block that break can leave,
		/// falling through to return null.
		/// </summary>
		public ListViewItem Selected {
			get {
				switch (true) {
					default:
						if (!this.HasSelection) break;
						return base.Items[this.SelectedIndices[0]];
				}
				return null;
			}
		}
		/// <summary>
		/// Same rule as Selected, but returns the PanelEditor mapped to the selected item.
		/// </summary>
		public PanelEditor SelectedValue {
			get {
				switch (true) {
					default:
						if (!this.HasSelection) break;
						return _dictionary[base.Items[this.SelectedIndices[0]]];
				}
				return null;
			}
		}

		/// <summary>
		/// The dictionary indexer throws for an item not added through this class. When no image is
		/// found the item keeps its previous ImageIndex.
		/// </summary>
		public void UpdateItem(ListViewItem item) {
			using (new GP.Block(this.GPI, "", this.PanelEditorCollection.GPI, this.PanelEditorCollection.GPI)) {
				PanelEditor pl = _dictionary[item];
				item.Text = pl.Name;
				int i;
				if ((i = GetImageIndex(item)) != -1) {
					item.ImageIndex = i;
				}
			}
		}
		/// <summary>
		/// Returns null for a null panel, otherwise the same panel after wrapping it in a new item
		/// whose text is the panel's Name.
		/// </summary>
		public PanelEditor AddItem(PanelEditor item) {
			switch (true) {
				default: {
						if (item == null)
							break;
						ListViewItem lvi = new ListViewItem(item.Name);
						base.Items.Add(lvi);
						_dictionary.Add(lvi, item);
						int i;
						if ((i = GetImageIndex(lvi)) != -1) {
							lvi.ImageIndex = i;
						}
						return item;
					}
			}
			return null;
		}
		/// <summary>
		/// Null is ignored; otherwise both the dictionary entry and the list item are dropped.
		/// </summary>
		public void RemoveItem(ListViewItem item) {
			switch (true) {
				default: {
						if (item == null) break;
						_dictionary.Remove(item);
						base.Items.Remove(item);
						break;
					}
			}
		}

		/// <summary>
		/// Check marks are changed only on the items; the mapped panels are not touched.
		/// </summary>
		public void CheckAll() {
			foreach (ListViewItem item in base.Items) {
				item.Checked = true;
			}
		}
		public void UnCheckAll() {
			foreach (ListViewItem item in base.Items) {
				item.Checked = false;
			}
		}
		public void InvertChecked() {
			foreach (ListViewItem item in base.Items) {
				item.Checked = !item.Checked;
			}
		}
		#endregion
		#region Background
		/// <summary>
		/// Returns -1 when the item has no entry, the panel is null, its first entry is null or is
		/// not exactly PanelEditor.AttributeChange, or SkinEditor gives no handler for that value.
		/// Because the type test uses GetType, a subclass of AttributeChange also yields -1.
		/// Otherwise it returns the handler's Index.
		/// </summary>
		private int GetImageIndex(ListViewItem item) {
			PanelEditor pl;
			try {
				pl = this.Dictionary[item];
			} catch {
				return -1;
			}

			switch (true) {
				default: {
						if (pl == null) break;
						switch (true) {
							default: {
									if (pl[0] == null) {
										return -1;
									}
									if (pl[0].GetType() != typeof(PanelEditor.AttributeChange)) {
										return -1;
									}
									SkinImageHandler sih = this.SkinEditor[((PanelEditor.AttributeChange)pl[0]).Value];
									if (sih == null) {
										return -1;
									}
									return sih.Index;
								}
						}
					}
			}
			return -1;
		}
		#endregion

		protected override void OnPaint(PaintEventArgs pe) {
			base.OnPaint(pe);
		}
		/// <summary>
		/// Disposes the container made by InitializeComponent before the base control is disposed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
	}
}
