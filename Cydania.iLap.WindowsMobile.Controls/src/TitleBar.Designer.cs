using System.Drawing;
using System.Windows.Forms;

namespace Cydania.iLap.WindowsMobile.Controls
{
  partial class TitleBar
  {
    private System.ComponentModel.IContainer components=null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components!=null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(TitleBar));
      this.picTitle=new System.Windows.Forms.PictureBox();
      this.picTitleBar=new System.Windows.Forms.PictureBox();
      this.SuspendLayout();
      // 
      // picTitle
      // 
      this.picTitle.Dock=System.Windows.Forms.DockStyle.Left;
      this.picTitle.Location=new System.Drawing.Point(0,0);
      this.picTitle.Name="picTitle";
      this.picTitle.Size=new System.Drawing.Size(0,30);
      this.picTitle.SizeMode=System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      // 
      // picTitleBar
      // 
      this.picTitleBar.Dock=System.Windows.Forms.DockStyle.Left;
      this.picTitleBar.Image=((System.Drawing.Image)(resources.GetObject("picTitleBar.Image")));
      this.picTitleBar.Location=new System.Drawing.Point(0,0);
      this.picTitleBar.Name="picTitleBar";
      this.picTitleBar.Size=new System.Drawing.Size(400,30);
      this.picTitleBar.SizeMode=System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      // 
      // TitleBar
      // 
      this.AutoScaleDimensions=new System.Drawing.SizeF(96F,96F);
      this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.picTitleBar);
      this.Controls.Add(this.picTitle);
      this.Name="TitleBar";
      this.Size=new System.Drawing.Size(400,30);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.PictureBox picTitle;
    private System.Windows.Forms.PictureBox picTitleBar;
  }
}
