/*
 * Edits one PanelEditor, in a mode chosen by its panel type when the form loads. For a background
 * panel it lists the skin images, and a context menu writes the portrait or landscape choice into
 * the editor's indexed attribute changes. For a dialog panel it lists the background panels and
 * stores the selected name in the editor's Background. Edits are written to PEditor as they
 * happen; Apply and Cancel only set DialogResult and close.
 */
using System;
using System.Windows.Forms;
using MS3Config;



namespace MS3Config
{
    public partial class PanelEditorForm : Form
    {
        PanelEditorCollection PEColl;

        public PanelEditor PEditor;

        SkinImageListView SView;

        private bool WasApplied;

        public PanelEditorForm(PanelEditorCollection PEColl, PanelEditor PEditor, SkinImageListView skinImageListView)
        {
            InitializeComponent();
            // Keeps the editor's Applied flag as it was when the form opened.
            this.WasApplied = PEditor.Applied;
            this.PEColl = PEColl;
            this.PEditor = PEditor;
            this.SView = skinImageListView;
        }

        private void menuApply_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

 
        private void menuCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void PanelEditorUI_Load(object sender, EventArgs e)
        {
            this.textPanelName.Text = PEditor.Name;
            // A PopUp panel populates neither list, so both lists stay as the designer left them.
            switch (PEditor.Type)
            {
                case PanelEditor.PanelType.Background:
                    PopulateImageList(false);
                    break;
                case PanelEditor.PanelType.Dialog:
                    PopulateBackgroundList();
                    break;
                case PanelEditor.PanelType.PopUp:
                    break;
            }
        }

        /// <summary>
        /// With NamesOnly true, existing items are relabelled in place by position. This relies on
        /// the item order matching the SkinEditor enumeration from an earlier full build. Extra
        /// starred placeholder items at the end are not touched. Labels are matched against Value,
        /// not NewValue.
        /// </summary>
        private void PopulateImageList(bool NamesOnly)
        {
            ListViewItem I;
            if (NamesOnly)
            {
                int i = 0;
                foreach (SkinImageHandler S in SView.SkinEditor)
                {
                    I = uiImageList.Items[i++];
                    I.Text = S.Name;
                    if (S.Name == (PEditor[0] as PanelEditor.AttributeChange).Value)
                    {
                        I.Text += " (Portrait)";
                    }
                    if (S.Name == (PEditor[1] as PanelEditor.AttributeChange).Value)
                    {
                        I.Text += " (Landscape)";
                    }
                }


                return;
            }
            textPanelName.Enabled = false;
            uiBackgroundList.Enabled = false;
            uiImageList.Enabled = true;
            uiImageList.BeginUpdate();
            uiImageList.Clear();
            uiImageList.LargeImageList = SView.LargeThumbs;
            uiImageList.SmallImageList = SView.MediumThumbs;
            bool Portrait = false; bool Landscape = false;

            foreach (SkinImageHandler S in SView.SkinEditor)
            {
                I = uiImageList.Items.Add(new ListViewItem(S.Name));
                // Links each item to the thumbnail at the same position, so it assumes the
                // thumbnail lists follow the SkinEditor order.
                I.ImageIndex = I.Index;
                if (S.Name == (PEditor[0] as PanelEditor.AttributeChange).Value)
                {
                    I.Text += " (Portrait)";
                    Portrait = true;
                }
                if (S.Name == (PEditor[1] as PanelEditor.AttributeChange).Value)
                {
                    I.Text += " (Landscape)";
                    Landscape = true;
                }
            }

            // If the current portrait name matches no skin image, a starred placeholder is added
            // so the value stays visible. For example, Value "bg.png" gives "*bg.png* (Portrait)".
            if (!Portrait)
            {
                this.uiImageList.Items.Add(new ListViewItem("*" + (PEditor[0] as PanelEditor.AttributeChange).Value + "*")).Text 
                    += " (Portrait)";
            }
            if (!Landscape)
            {
                this.uiImageList.Items.Add(new ListViewItem("*" + (PEditor[1] as PanelEditor.AttributeChange).Value + "*")).Text
                    += " (Landscape)";
            }

            uiImageList.EndUpdate();
        }

        private void PopulateBackgroundList()
        {
            textPanelName.Enabled = true;
            uiBackgroundList.Enabled = true;
            uiImageList.Enabled = false;
            foreach (PanelEditor P in PEColl.BackgroundPanels)
            {
                // Each item is selected only when its name equals the panel's current background
                // name.
                this.uiBackgroundList.Items.Add(new ListViewItem(P.Name)).Selected = P.Name == PEditor.Background.BackgroundPanelName;
            }

            // If no listed background matched, the current name is added wrapped in asterisks and
            // selected. This keeps an unknown value visible and selectable.
            if (uiBackgroundList.SelectedIndices.Count == 0)
            {
                this.uiBackgroundList.Items.Add(new ListViewItem("*" + PEditor.Background.BackgroundPanelName + "*")).Selected = true;
            }
        }

        private void textPanelName_TextChanged(object sender, EventArgs e)
        {

        }

        private void uiBackgroundList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uiBackgroundList.SelectedIndices.Count == 1)
            {
                // Asterisks are stripped, so choosing the placeholder "*Main*" writes back "Main"
                // unchanged.
                PEditor.Background.BackgroundPanelName = uiBackgroundList.Items[uiBackgroundList.SelectedIndices[0]].Text.Replace("*", "");
            }
        }

        private void uiImageListContext_Popup(object sender, EventArgs e)
        {
            // Both items are enabled only with exactly one selection, which the click handlers
            // rely on when they read SelectedIndices[0].
            uiImageSetAsPortrait.Enabled = uiImageSetAsLandscape.Enabled =  uiImageList.SelectedIndices.Count == 1;
        }

        /// <summary>
        /// Strips both suffixes and the asterisks to recover the bare name, so "*bg.png*
        /// (Portrait)" becomes "bg.png". The name is written to entries 0 and 2.
        /// </summary>
        private void uiImageSetAsPortrait_Click(object sender, EventArgs e)
        {
            (PEditor[0] as PanelEditor.AttributeChange).NewValue = uiImageList.Items[uiImageList.SelectedIndices[0]].Text
                .Replace(" (Portrait)", "").Replace(" (Landscape)", "").Replace("*", "");
            (PEditor[2] as PanelEditor.AttributeChange).NewValue = uiImageList.Items[uiImageList.SelectedIndices[0]].Text
                .Replace(" (Portrait)", "").Replace(" (Landscape)", "").Replace("*", "");
            // Relabels in place instead of rebuilding, so the list keeps its items and thumbnails.
            PopulateImageList(true);
        }

        /// <summary>
        /// Same name recovery as for portrait, but the name goes to entries 1, 3 and 4.
        /// </summary>
        private void uiImageSetAsLandscape_Click(object sender, EventArgs e)
        {
            (PEditor[1] as PanelEditor.AttributeChange).NewValue = uiImageList.Items[uiImageList.SelectedIndices[0]].Text
                .Replace(" (Portrait)", "").Replace(" (Landscape)", "").Replace("*", "");
            (PEditor[3] as PanelEditor.AttributeChange).NewValue = uiImageList.Items[uiImageList.SelectedIndices[0]].Text
                .Replace(" (Portrait)", "").Replace(" (Landscape)", "").Replace("*", "");
            (PEditor[4] as PanelEditor.AttributeChange).NewValue = uiImageList.Items[uiImageList.SelectedIndices[0]].Text
                .Replace(" (Portrait)", "").Replace(" (Landscape)", "").Replace("*", "");
            PopulateImageList(true);
        }
    }
}
