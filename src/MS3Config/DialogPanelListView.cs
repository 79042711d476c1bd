/*
 * A ListView listing the dialog and pop-up panels of a PanelEditorCollection, with each item's
 * check box seeded from the panel's Enabled flag and each item mapped to its PanelEditor in a
 * private dictionary. Through this type, the inherited Items and image-list properties are hidden
 * and throw, so changes go through Populate, AddItem, UpdateItem and RemoveItem. An item's
 * thumbnail is not its own: GetImageIndex follows the panel's background name to another panel in
 * the collection and resolves that panel's first entry through SkinEditor.
 * AssignBackgroundToChecked writes one background name into every checked panel and refreshes
 * those items.
 */
using System.ComponentModel;
using System.Windows.Forms;
using obbeVo.Diagnostics;
using obbeVo.WinForms;
using System.Collections.Generic;
using System;

namespace MS3Config {
	public class DialogPanelListView : ListView {
		public SkinImageListView SkinImageListView;
		public SkinEditor SkinEditor;
		public PanelEditorCollection PanelEditorCollection;

		new private System.ComponentModel.IContainer components;

		private GP.Identifier GPI = new GP.Identifier("DailogPanelListView");
		/// <summary>
		/// Key is the list item, value the panel it shows; every lookup here, including
		/// AssignBackgroundToChecked, depends on the entry existing.
		/// </summary>
		private Dictionary<ListViewItem, PanelEditor> _dictionary = new Dictionary<ListViewItem, PanelEditor>();
		public Dictionary<ListViewItem, PanelEditor> Dictionary {
			get {
				return _dictionary;
			}
		}

		public DialogPanelListView() {
			this.InitializeComponent();
		}
		#region Local managment
		/// <summary>
		/// Hidden so items cannot be added without a dictionary entry; members here use base.Items
		/// directly.
		/// </summary>
		new public ListView.ListViewItemCollection Items {
			get { throw new NotSupportedException("Use methods local to " + this.ToString() + " for manipulating collection."); }
			set { throw new NotSupportedException("Use methods local to " + this.ToString() + " for manipulating collection."); }
		}
		new public ImageList LargeImageList {
			get { throw new NotSupportedException("LargeImageList is maintained automatically."); }
			set { throw new NotSupportedException("LargeImageList is maintained automatically."); }
		}
		new public ImageList SmallImageList {
			get { throw new NotSupportedException("SmallImageList is maintained automatically."); }
			set { throw new NotSupportedException("SmallImageList is maintained automatically."); }
		}

		/// <summary>
		/// Rebuilds from DialogAndPopUpPanels using MediumThumbs and SmallThumbs, one size smaller
		/// than the background list, with GP.Inc called once per panel.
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
						base.LargeImageList = this.SkinImageListView.MediumThumbs;
						base.SmallImageList = this.SkinImageListView.SmallThumbs;
						foreach (PanelEditor panel in this.PanelEditorCollection.DialogAndPopUpPanels) {
							switch (true) {
								default: {
										ListViewItem lvi = new ListViewItem(panel.DisplayName);
										// The check box starts from Enabled, so right after
										// Populate the checked items are the enabled panels.
										lvi.Checked = panel.Enabled;
										// Added before GetImageIndex, which returns -1 for an item
										// with no entry.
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
				// True only for exactly one selected item; none or several count as no selection.
				return this.SelectedIndices.Count == 1;
			}
		}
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
		/// Returns the mapped panel of the single selected item, or null when HasSelection is
		/// false.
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
		/// Refreshes text and thumbnail from the mapped panel and throws for an unknown item. When
		/// no image is found, ImageIndex is set to -1, so an item whose background no longer
		/// resolves loses its old thumbnail.
		/// </summary>
		public void UpdateItem(ListViewItem item) {
			using (new GP.Block(this.GPI, "", this.PanelEditorCollection.GPI, this.PanelEditorCollection.GPI)) {
				PanelEditor pl = _dictionary[item];
				item.Text = pl.DisplayName;
				int i;
				if ((i = GetImageIndex(item)) != -1) {
					item.ImageIndex = i;
				} else {
					item.ImageIndex = -1;
				}
			}
		}
		/// <summary>
		/// Returns null for a null panel. The new item starts unchecked, whereas Populate copies
		/// Enabled.
		/// </summary>
		public PanelEditor AddItem(PanelEditor item) {
			switch (true) {
				default: {
						if (item == null)
							break;
						ListViewItem lvi = new ListViewItem(item.DisplayName);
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
		/// Null is ignored; otherwise the dictionary entry and the list item are both dropped.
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
		/// An empty list is populated first, so checks then come from Enabled. For example, with
		/// three items of which two are checked, only those two panels get background.Name as their
		/// BackgroundPanelName and are refreshed; the third is left as it was.
		/// </summary>
		public void AssignBackgroundToChecked(PanelEditor background) {
			if (this.Count == 0) {
				this.Populate();
			}
			foreach (ListViewItem item in base.Items) {
				if (item.Checked) {
					this._dictionary[item].Background.BackgroundPanelName = background.Name;
					this.UpdateItem(item);
				}
			}
		}

		/// <summary>
		/// Returns -1 at any missing link: no entry, null panel, null Background, no panel in the
		/// collection for the background name, null first entry, a first entry not exactly
		/// PanelEditor.AttributeChange, or no handler in SkinEditor. Otherwise it returns the
		/// handler's Index.
		/// </summary>
		private int GetImageIndex(ListViewItem item) {
			PanelEditor panel;
			try {
				panel = this._dictionary[item];
			} catch {
				return -1;
			}
			switch (true) {
				default: {
						if (panel == null) break;
						switch (true) {
							default: {
									if(panel.Background == null) {
										return -1;
									}
									// The background is found by name in the collection, so the
									// thumbnail shown is that background panel's image, not the
									// dialog's own.
									PanelEditor bg = this.PanelEditorCollection[panel.Background.BackgroundPanelName];
									if(bg == null) {
										return -1;
									}
									if (bg[0] == null) {
										return -1;
									}
									if (bg[0].GetType() != typeof(PanelEditor.AttributeChange)) {
										return -1;
									}
									SkinImageHandler sih = this.SkinEditor[((PanelEditor.AttributeChange)bg[0]).Value];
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
