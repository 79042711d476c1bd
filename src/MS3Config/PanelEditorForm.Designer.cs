namespace MS3Config
{
    partial class PanelEditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TextBox textPanelName;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuApply;
        private System.Windows.Forms.MenuItem menuCancel;
        private System.Windows.Forms.ListView uiBackgroundList;
        private System.Windows.Forms.ListView uiImageList;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.ContextMenu uiImageListContext;
        private System.Windows.Forms.MenuItem uiImageSetAsPortrait;
        private System.Windows.Forms.MenuItem uiImageSetAsLandscape;











        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuApply = new System.Windows.Forms.MenuItem();
            this.menuCancel = new System.Windows.Forms.MenuItem();
            this.textPanelName = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.uiBackgroundList = new System.Windows.Forms.ListView();
            this.uiImageList = new System.Windows.Forms.ListView();
            this.uiImageListContext = new System.Windows.Forms.ContextMenu();
            this.uiImageSetAsPortrait = new System.Windows.Forms.MenuItem();
            this.uiImageSetAsLandscape = new System.Windows.Forms.MenuItem();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.menuApply);
            this.menuItem1.MenuItems.Add(this.menuCancel);
            this.menuItem1.Text = "Actions";
            // 
            // menuApply
            // 
            this.menuApply.Text = "Apply";
            this.menuApply.Click += new System.EventHandler(this.menuApply_Click);
            // 
            // menuCancel
            // 
            this.menuCancel.Text = "Cancel";
            this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
            // 
            // textPanelName
            // 
            this.textPanelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textPanelName.BackColor = System.Drawing.Color.Gray;
            this.textPanelName.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.textPanelName.Location = new System.Drawing.Point(88, 3);
            this.textPanelName.Name = "textPanelName";
            this.textPanelName.ReadOnly = true;
            this.textPanelName.Size = new System.Drawing.Size(389, 41);
            this.textPanelName.TabIndex = 0;
            this.textPanelName.TextChanged += new System.EventHandler(this.textPanelName_TextChanged);
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.Gray;
            this.textBox1.Location = new System.Drawing.Point(3, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(79, 41);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "Name:";
            // 
            // uiBackgroundList
            // 
            this.uiBackgroundList.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular);
            this.uiBackgroundList.Location = new System.Drawing.Point(3, 91);
            this.uiBackgroundList.Name = "uiBackgroundList";
            this.uiBackgroundList.Size = new System.Drawing.Size(474, 118);
            this.uiBackgroundList.TabIndex = 2;
            this.uiBackgroundList.View = System.Windows.Forms.View.List;
            this.uiBackgroundList.SelectedIndexChanged += new System.EventHandler(this.uiBackgroundList_SelectedIndexChanged);
            // 
            // uiImageList
            // 
            this.uiImageList.BackColor = System.Drawing.Color.Gray;
            this.uiImageList.ContextMenu = this.uiImageListContext;
            this.uiImageList.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular);
            this.uiImageList.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.uiImageList.Location = new System.Drawing.Point(3, 256);
            this.uiImageList.Name = "uiImageList";
            this.uiImageList.Size = new System.Drawing.Size(474, 277);
            this.uiImageList.TabIndex = 3;
            // 
            // uiImageListContext
            // 
            this.uiImageListContext.MenuItems.Add(this.uiImageSetAsPortrait);
            this.uiImageListContext.MenuItems.Add(this.uiImageSetAsLandscape);
            this.uiImageListContext.Popup += new System.EventHandler(this.uiImageListContext_Popup);
            // 
            // uiImageSetAsPortrait
            // 
            this.uiImageSetAsPortrait.Text = "Set as portrait";
            this.uiImageSetAsPortrait.Click += new System.EventHandler(this.uiImageSetAsPortrait_Click);
            // 
            // uiImageSetAsLandscape
            // 
            this.uiImageSetAsLandscape.Text = "Set as landscape";
            this.uiImageSetAsLandscape.Click += new System.EventHandler(this.uiImageSetAsLandscape_Click);
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.SystemColors.Highlight;
            this.textBox2.Enabled = false;
            this.textBox2.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Italic);
            this.textBox2.Location = new System.Drawing.Point(3, 50);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(474, 35);
            this.textBox2.TabIndex = 5;
            this.textBox2.Text = "Choose background";
            // 
            // textBox3
            // 
            this.textBox3.BackColor = System.Drawing.SystemColors.Highlight;
            this.textBox3.Enabled = false;
            this.textBox3.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Italic);
            this.textBox3.Location = new System.Drawing.Point(3, 215);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(474, 35);
            this.textBox3.TabIndex = 6;
            this.textBox3.Text = "Tap-and-hold to set images for this background";
            // 
            // PanelEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.uiImageList);
            this.Controls.Add(this.uiBackgroundList);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textPanelName);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "PanelEditorForm";
            this.Text = "Edit Panel";
            this.Load += new System.EventHandler(this.PanelEditorUI_Load);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
