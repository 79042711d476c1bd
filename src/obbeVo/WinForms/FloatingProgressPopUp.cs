/*
 * A borderless form with no control box that shows a caption strip above a progress bar. It is
 * sized to fit one line of caption text, centred horizontally, and placed three quarters of the
 * way down the primary screen's spare height. Setting Caption repaints the label at once, and
 * Paint draws a black frame around the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace obbeVo.WinForms
{
  public class FloatingProgressPopUp : Form, IDisposable
  {
    private Label uiCaption;
    private ProgressBar uiProgress;

    public FloatingProgressPopUp(string FormText)
    {
      InitializeComponent();
      this.Text = FormText;
      this.Caption = Caption;
      using (Graphics graphics = CreateGraphics())
        uiCaption.Height = (int)(graphics.MeasureString("X", uiCaption.Font).Height * 1.15);
      // Overrides the designer height with caption plus bar, keeping the width.
      this.Size = new Size(Size.Width, uiCaption.Height + uiProgress.Height);
      Center();

    }

    /// <summary>
    /// On a 480x640 screen, a 371x60 form lands at (54, 435).
    /// </summary>
    public void Center()
    {
      Location = new Point((Screen.PrimaryScreen.Bounds.Width - Width) / 2,
              (int)((Screen.PrimaryScreen.Bounds.Height - Height) * 0.75));
    }

    public string Caption
    {
      get
      {
        return uiCaption.Text;
      }
      set
      {
        uiCaption.Text = value;
        uiCaption.Refresh();
      }
    }

    /// <summary>
    /// The designer sets no range, so values outside the default 0 to 100 throw.
    /// </summary>
    public int Progress
    {
      get
      {
        return uiProgress.Value;
      }
      set
      {
        uiProgress.Value = value;
      }
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.uiCaption = new System.Windows.Forms.Label();
      this.uiProgress = new System.Windows.Forms.ProgressBar();
      this.SuspendLayout();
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
      this.uiCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // uiProgress
      // 
      this.uiProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.uiProgress.Location = new System.Drawing.Point(0, 37);
      this.uiProgress.Name = "uiProgress";
      this.uiProgress.Size = new System.Drawing.Size(371, 40);
      // 
      // PopUpDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(371, 77);
      this.ControlBox = false;
      this.Controls.Add(this.uiProgress);
      this.Controls.Add(this.uiCaption);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "FloatingProgressDialog";
      this.Text = "Dialog";
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.PopUpDialog_Paint);
      this.ResumeLayout(false);

    }
    #endregion
    #region IDisposable Members

    void IDisposable.Dispose()
    {
      base.Dispose();
    }

    #endregion
    /// <summary>
    /// A 2-pixel pen centred on a rectangle inset by one pixel keeps the whole frame inside the
    /// form.
    /// </summary>
    private void PopUpDialog_Paint(object sender, PaintEventArgs e)
    {
      using (Pen pen = new Pen(Color.Black, 2))
        e.Graphics.DrawRectangle(pen, new System.Drawing.Rectangle(1,1,Size.Width-3,Size.Height-3));
    }
    private void uiCaption_GotFocus(object sender, EventArgs e)
    {
      this.Focus();
    }
  }
}
