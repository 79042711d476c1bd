/*
 * A colour picker: three scroll bars set the red, green and blue values from 0 to 255, and the
 * colour panel's background holds the chosen colour. Setting Color writes the panel and then
 * copies its components back to the bars, and each bar's ValueChanged handler rebuilds the colour
 * from all three bars. Closing the form sets DialogResult to OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MS3Config
{
  public class ColorPickerForm : Form
  {
    private IContainer components;
    private MainMenu mainMenu1;
    private Panel uiMainPanel;
    private Label label3;
    private HScrollBar uiBlueScrollBar;
    private Label label2;
    private HScrollBar uiGreenScrollBar;
    private Label label1;
    private HScrollBar uiRedScrollBar;
    private Panel uiColorPanel;
    private PictureBox pictureBox1;

    public ColorPickerForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The panel background is the only place the colour is stored, and the scroll bars mirror it.
    /// </summary>
    public Color Color
    {
      get { return uiColorPanel.BackColor; }
      set
      {
        uiColorPanel.BackColor = value;
        UpdateScrollBars();
      }
    }

    /// <summary>
    /// A bar raises ValueChanged only when its value actually changes, so each changed bar
    /// re-enters the Color setter once. Each pass rebuilds the colour from the bars, and after the
    /// third write the panel matches the requested colour.
    /// </summary>
    void UpdateScrollBars()
    {
      Color color = this.Color;
      uiRedScrollBar.Value = color.R;
      uiGreenScrollBar.Value = color.G;
      uiBlueScrollBar.Value = color.B;
    }

    void UpdateColor()
    {
      // Color.FromArgb with three arguments makes an opaque colour. Each bar has Maximum 255, so
      // every value fits a component.
      this.Color = Color.FromArgb(uiRedScrollBar.Value, uiGreenScrollBar.Value, uiBlueScrollBar.Value);
    }

    private void uiRedScrollBar_ValueChanged(object sender, EventArgs e)
    {
      UpdateColor();
    }
    private void uiGreenScrollBar_ValueChanged(object sender, EventArgs e)
    {
      UpdateColor();
    }
    private void uiBlueScrollBar_ValueChanged(object sender, EventArgs e)
    {
      UpdateColor();
    }

    private void ColorPickerForm_Closing(object sender, CancelEventArgs e)
    {
      // The picker has no buttons: closing it accepts the colour, as the device's ok button does.
      DialogResult = DialogResult.OK;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorPickerForm));
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.uiMainPanel = new System.Windows.Forms.Panel();
      this.label3 = new System.Windows.Forms.Label();
      this.uiBlueScrollBar = new System.Windows.Forms.HScrollBar();
      this.label2 = new System.Windows.Forms.Label();
      this.uiGreenScrollBar = new System.Windows.Forms.HScrollBar();
      this.label1 = new System.Windows.Forms.Label();
      this.uiRedScrollBar = new System.Windows.Forms.HScrollBar();
      this.uiColorPanel = new System.Windows.Forms.Panel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.uiMainPanel.SuspendLayout();
      this.uiColorPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // uiMainPanel
      // 
      this.uiMainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.uiMainPanel.BackColor = System.Drawing.Color.Gray;
      this.uiMainPanel.Controls.Add(this.label3);
      this.uiMainPanel.Controls.Add(this.uiBlueScrollBar);
      this.uiMainPanel.Controls.Add(this.label2);
      this.uiMainPanel.Controls.Add(this.uiGreenScrollBar);
      this.uiMainPanel.Controls.Add(this.label1);
      this.uiMainPanel.Controls.Add(this.uiRedScrollBar);
      this.uiMainPanel.Controls.Add(this.uiColorPanel);
      this.uiMainPanel.Location = new System.Drawing.Point(37, 40);
      this.uiMainPanel.Name = "uiMainPanel";
      this.uiMainPanel.Size = new System.Drawing.Size(407, 508);
      // 
      // label3
      // 
      this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.label3.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
      this.label3.Location = new System.Drawing.Point(32, 431);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(342, 25);
      this.label3.Text = "Blue";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // uiBlueScrollBar
      // 
      this.uiBlueScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.uiBlueScrollBar.Location = new System.Drawing.Point(32, 456);
      this.uiBlueScrollBar.Maximum = 255;
      this.uiBlueScrollBar.Name = "uiBlueScrollBar";
      this.uiBlueScrollBar.Size = new System.Drawing.Size(342, 20);
      this.uiBlueScrollBar.TabIndex = 7;
      this.uiBlueScrollBar.ValueChanged += new System.EventHandler(this.uiBlueScrollBar_ValueChanged);
      // 
      // label2
      // 
      this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.label2.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
      this.label2.Location = new System.Drawing.Point(32, 384);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(342, 25);
      this.label2.Text = "Green";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // uiGreenScrollBar
      // 
      this.uiGreenScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.uiGreenScrollBar.Location = new System.Drawing.Point(32, 409);
      this.uiGreenScrollBar.Maximum = 255;
      this.uiGreenScrollBar.Name = "uiGreenScrollBar";
      this.uiGreenScrollBar.Size = new System.Drawing.Size(342, 20);
      this.uiGreenScrollBar.TabIndex = 4;
      this.uiGreenScrollBar.ValueChanged += new System.EventHandler(this.uiGreenScrollBar_ValueChanged);
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
      this.label1.Location = new System.Drawing.Point(32, 336);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(342, 25);
      this.label1.Text = "Red";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // uiRedScrollBar
      // 
      this.uiRedScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.uiRedScrollBar.Location = new System.Drawing.Point(32, 361);
      this.uiRedScrollBar.Maximum = 255;
      this.uiRedScrollBar.Name = "uiRedScrollBar";
      this.uiRedScrollBar.Size = new System.Drawing.Size(342, 20);
      this.uiRedScrollBar.TabIndex = 1;
      this.uiRedScrollBar.ValueChanged += new System.EventHandler(this.uiRedScrollBar_ValueChanged);
      // 
      // uiColorPanel
      // 
      this.uiColorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.uiColorPanel.BackColor = System.Drawing.Color.Black;
      this.uiColorPanel.Controls.Add(this.pictureBox1);
      this.uiColorPanel.Location = new System.Drawing.Point(32, 31);
      this.uiColorPanel.Name = "uiColorPanel";
      this.uiColorPanel.Size = new System.Drawing.Size(342, 277);
      // 
      // pictureBox1
      // 
      this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(32, 36);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(279, 205);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      // 
      // ColorPickerForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(480, 588);
      this.Controls.Add(this.uiMainPanel);
      this.Location = new System.Drawing.Point(0, 52);
      this.MinimizeBox = false;
      this.Name = "ColorPickerForm";
      this.Text = "Choose a color";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.ColorPickerForm_Closing);
      this.uiMainPanel.ResumeLayout(false);
      this.uiColorPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
