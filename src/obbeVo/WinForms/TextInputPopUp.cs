/*
 * A borderless dialog with a highlighted caption bar above a single text box, sized to fit both
 * and placed a quarter of the way down the primary screen. The constructor fills in the title,
 * caption and starting text, sizes the caption from the font height and selects all the text.
 * Enter or Escape in the text box closes the form with OK or Cancel, and a Paint handler draws a
 * black border.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace obbeVo.WinForms
{
  /// <summary>
  /// A pop-up dialog for simple text input
  /// </summary>
  public class TextInputPopUp : Form, IDisposable
  {
    private TextBox uiText;
    private Label uiCaption;

    #region Properties
    /// <summary>
    /// Text input caption
    /// </summary>
    public string Caption { get { return uiCaption.Text; } set { uiCaption.Text = value; } }
    /// <summary>
    /// Editable text
    /// </summary>
    public string InputText { get { return uiText.Text; } set { uiText.Text = value; } }
    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public TextInputPopUp(string FormText, string Caption, string InputText)
    {
      InitializeComponent();

      this.Text = FormText;
      this.Caption = Caption;
      this.InputText = InputText;

      SizeF tmpSize;
      using (Graphics graphics = CreateGraphics())
        tmpSize = graphics.MeasureString("X", uiCaption.Font);
      // A measured height of 20 gives a 23-pixel caption.
      uiCaption.Height = (int)(tmpSize.Height * 1.15); //Allow for a little vertical padding

      uiText.SelectAll();

      // The width is kept, and the height becomes the caption plus the text box with nothing
      // extra.
      Size = new Size(Size.Width, uiCaption.Height + uiText.Height);

      Center();
    }

    /// <summary>
    /// Places the form horizontally centered, a quarter of the way down the screen
    /// </summary>
    public void Center()
    {
      // On a 1024x768 screen, a 400x100 form lands at x = 312 and y = (768-100)*0.25 = 167.
      Location = new Point((Screen.PrimaryScreen.Bounds.Width - this.Width) / 2, (int)((Screen.PrimaryScreen.Bounds.Height - this.Height) * .25));
    }

    #region Form Overrides and Event Handlers
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.uiText = new System.Windows.Forms.TextBox();
      this.uiCaption = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // uiText
      // 
      this.uiText.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.uiText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.uiText.Location = new System.Drawing.Point(0, 39);
      this.uiText.Name = "uiText";
      this.uiText.Size = new System.Drawing.Size(371, 38);
      this.uiText.TabIndex = 1;
      this.uiText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uiText_KeyPress);
      // 
      // uiCaption
      // 
      this.uiCaption.BackColor = System.Drawing.SystemColors.Highlight;
      this.uiCaption.Dock = System.Windows.Forms.DockStyle.Top;
      this.uiCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.uiCaption.ForeColor = System.Drawing.SystemColors.HighlightText;
      this.uiCaption.Location = new System.Drawing.Point(0, 0);
      this.uiCaption.Name = "uiCaption";
      this.uiCaption.Size = new System.Drawing.Size(371, 33);
      this.uiCaption.Text = "Caption";
      this.uiCaption.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      // 
      // TextInputPopUp
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(371, 77);
      this.ControlBox = false;
      this.Controls.Add(this.uiCaption);
      this.Controls.Add(this.uiText);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "TextInputPopUp";
      this.Text = "Dialog";
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.PopUpDialog_Paint);
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Forwards to Form's public Dispose, which runs the Dispose(bool) override.
    /// </summary>
    void IDisposable.Dispose()
    {
      base.Dispose();
    }

    /// <summary>
    /// The rectangle starts at 1,1 and is 3 pixels smaller than the form, keeping the 2-pixel pen
    /// inside the form's edges.
    /// </summary>
    private void PopUpDialog_Paint(object sender, PaintEventArgs e)
    {
      //Draw border
      using (Pen pen = new Pen(Color.Black, 2))
        e.Graphics.DrawRectangle(pen, new Rectangle(1, 1, Size.Width - 3, Size.Height - 3));
    }

    private void uiCaption_GotFocus(object sender, EventArgs e)
    {
      uiText.Focus();
      uiText.SelectAll();
    }

    private void uiText_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Enter closes with OK, and Escape closes with Cancel. Other keys reach the text box, Ctrl+C
      // (char 3, the same code as Keys.Cancel) too, so it copies.
      switch(e.KeyChar)
      {
        case (char)Keys.Enter:
          DialogResult = DialogResult.OK;
          Close();
          break;

        case (char)Keys.Escape:
          DialogResult = DialogResult.Cancel;
          Close();
          break;
      }
    }

    #endregion
  }
}
