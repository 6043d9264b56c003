using System;
using System.Drawing;
using System.Windows.Forms;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
  partial class AboutScreen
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
      System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(AboutScreen));
      this.tabControl=new System.Windows.Forms.TabControl();
      this.tabPageAbout=new System.Windows.Forms.TabPage();
      this.lblCopyright=new Cydania.GUI.WindowsMobile.ShadowedLabel();
      this.lblILapLink=new Cydania.GUI.WindowsMobile.ShadowedLabel();
      this.lblBuildDate=new Cydania.GUI.WindowsMobile.ShadowedLabel();
      this.lblVersion=new Cydania.GUI.WindowsMobile.ShadowedLabel();
      this.tabPageEula=new System.Windows.Forms.TabPage();
      this.txtEula=new System.Windows.Forms.TextBox();
      this.piciLapLogo=new System.Windows.Forms.PictureBox();
      this.displayPanelBg=new DisplayPanel();
      this.titleBar1=new TitleBar();
      this.tabControl.SuspendLayout();
      this.tabPageAbout.SuspendLayout();
      this.tabPageEula.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl
      // 
      this.tabControl.Anchor=((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom)
            |System.Windows.Forms.AnchorStyles.Left)
            |System.Windows.Forms.AnchorStyles.Right)));
      this.tabControl.Controls.Add(this.tabPageAbout);
      this.tabControl.Controls.Add(this.tabPageEula);
      this.tabControl.Dock=System.Windows.Forms.DockStyle.None;
      this.tabControl.Location=new System.Drawing.Point(7,37);
      this.tabControl.Name="tabControl";
      this.tabControl.SelectedIndex=0;
      this.tabControl.Size=new System.Drawing.Size(306,166);
      this.tabControl.TabIndex=2;
      // 
      // tabPageAbout
      // 
      this.tabPageAbout.AutoScroll=true;
      this.tabPageAbout.BackColor=System.Drawing.Color.FromArgb(101,101,101);
      this.tabPageAbout.Controls.Add(this.lblCopyright);
      this.tabPageAbout.Controls.Add(this.lblILapLink);
      this.tabPageAbout.Controls.Add(this.lblBuildDate);
      this.tabPageAbout.Controls.Add(this.lblVersion);
      this.tabPageAbout.Controls.Add(this.piciLapLogo);
      this.tabPageAbout.Location=new System.Drawing.Point(0,0);
      this.tabPageAbout.Name="tabPageAbout";
      this.tabPageAbout.Size=new System.Drawing.Size(306,143);
      this.tabPageAbout.Text="About";
      // 
      // lblCopyright
      // 
      this.lblCopyright.Anchor=((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left)
            |System.Windows.Forms.AnchorStyles.Right)));
      this.lblCopyright.AutoSize=false;
      this.lblCopyright.BackColor=System.Drawing.Color.FromArgb(101,101,101);
      this.lblCopyright.Font=new System.Drawing.Font("Tahoma",10F,System.Drawing.FontStyle.Regular);
      this.lblCopyright.ForeColor=System.Drawing.Color.FromArgb(250,206,1);
      this.lblCopyright.LabelText="Copyright ©  2008 product-site.example";
      this.lblCopyright.Location=new System.Drawing.Point(7,113);
      this.lblCopyright.Name="lblCopyright";
      this.lblCopyright.ShadowColor=System.Drawing.Color.Black;
      this.lblCopyright.ShadowDistance=1F;
      this.lblCopyright.Size=new System.Drawing.Size(292,18);
      this.lblCopyright.TabIndex=6;
      this.lblCopyright.TextAlign=Cydania.GUI.WindowsMobile.ControlContentAlignment.TopCenter;
      // 
      // lblILapLink
      // 
      this.lblILapLink.Anchor=((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left)
            |System.Windows.Forms.AnchorStyles.Right)));
      this.lblILapLink.AutoSize=false;
      this.lblILapLink.BackColor=System.Drawing.Color.FromArgb(101,101,101);
      this.lblILapLink.Font=new System.Drawing.Font("Tahoma",10F,System.Drawing.FontStyle.Underline);
      this.lblILapLink.ForeColor=System.Drawing.Color.FromArgb(250,206,1);
      this.lblILapLink.LabelText="www.product-site.example";
      this.lblILapLink.Location=new System.Drawing.Point(7,94);
      this.lblILapLink.Name="lblILapLink";
      this.lblILapLink.ShadowColor=System.Drawing.Color.Black;
      this.lblILapLink.ShadowDistance=1F;
      this.lblILapLink.Size=new System.Drawing.Size(292,18);
      this.lblILapLink.TabIndex=5;
      this.lblILapLink.TextAlign=Cydania.GUI.WindowsMobile.ControlContentAlignment.TopCenter;
      this.lblILapLink.Click+=new System.EventHandler(this.lblILapLink_Click);
      // 
      // lblBuildDate
      // 
      this.lblBuildDate.Anchor=((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left)
            |System.Windows.Forms.AnchorStyles.Right)));
      this.lblBuildDate.AutoSize=false;
      this.lblBuildDate.BackColor=System.Drawing.Color.FromArgb(101,101,101);
      this.lblBuildDate.Font=new System.Drawing.Font("Tahoma",10F,System.Drawing.FontStyle.Regular);
      this.lblBuildDate.ForeColor=System.Drawing.Color.FromArgb(250,206,1);
      this.lblBuildDate.LabelText="0000-00-00";
      this.lblBuildDate.Location=new System.Drawing.Point(7,76);
      this.lblBuildDate.Name="lblBuildDate";
      this.lblBuildDate.ShadowColor=System.Drawing.Color.Black;
      this.lblBuildDate.ShadowDistance=1F;
      this.lblBuildDate.Size=new System.Drawing.Size(292,18);
      this.lblBuildDate.TabIndex=4;
      this.lblBuildDate.TextAlign=Cydania.GUI.WindowsMobile.ControlContentAlignment.TopCenter;
      // 
      // lblVersion
      // 
      this.lblVersion.Anchor=((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left)
            |System.Windows.Forms.AnchorStyles.Right)));
      this.lblVersion.AutoSize=false;
      this.lblVersion.BackColor=System.Drawing.Color.FromArgb(101,101,101);
      this.lblVersion.Font=new System.Drawing.Font("Tahoma",10F,System.Drawing.FontStyle.Regular);
      this.lblVersion.ForeColor=System.Drawing.Color.FromArgb(250,206,1);
      this.lblVersion.LabelText="0.0";
      this.lblVersion.Location=new System.Drawing.Point(7,58);
      this.lblVersion.Name="lblVersion";
      this.lblVersion.ShadowColor=System.Drawing.Color.Black;
      this.lblVersion.ShadowDistance=1F;
      this.lblVersion.Size=new System.Drawing.Size(292,18);
      this.lblVersion.TabIndex=2;
      this.lblVersion.TextAlign=Cydania.GUI.WindowsMobile.ControlContentAlignment.TopCenter;
      // 
      // tabPageEula
      // 
      this.tabPageEula.AutoScroll=true;
      this.tabPageEula.BackColor=System.Drawing.Color.FromArgb(101,101,101);
      this.tabPageEula.Controls.Add(this.txtEula);
      this.tabPageEula.Location=new System.Drawing.Point(0,0);
      this.tabPageEula.Name="tabPageEula";
      this.tabPageEula.Size=new System.Drawing.Size(298,140);
      this.tabPageEula.Text="End User License Agreement";
      // 
      // txtEula
      // 
      this.txtEula.Anchor=((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom)
            |System.Windows.Forms.AnchorStyles.Left)
            |System.Windows.Forms.AnchorStyles.Right)));
      this.txtEula.BackColor=System.Drawing.Color.FromArgb(101,101,101);
      this.txtEula.BorderStyle=System.Windows.Forms.BorderStyle.None;
      this.txtEula.ForeColor=System.Drawing.Color.FromArgb(250,206,1);
      this.txtEula.Location=new System.Drawing.Point(4,4);
      this.txtEula.Multiline=true;
      this.txtEula.Name="txtEula";
      this.txtEula.ScrollBars=System.Windows.Forms.ScrollBars.Vertical;
      this.txtEula.Size=new System.Drawing.Size(294,137);
      this.txtEula.TabIndex=0;
      this.txtEula.TabStop=false;
      this.txtEula.Text="EULA...";
      this.txtEula.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(this.txtEula_KeyPress);
      // 
      // piciLapLogo
      // 
      this.piciLapLogo.Anchor=((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left)
            |System.Windows.Forms.AnchorStyles.Right)));
      this.piciLapLogo.Image=((System.Drawing.Image)(resources.GetObject("piciLapLogo.Image")));
      this.piciLapLogo.Location=new System.Drawing.Point(7,5);
      this.piciLapLogo.Name="piciLapLogo";
      this.piciLapLogo.Size=new System.Drawing.Size(292,53);
      this.piciLapLogo.SizeMode=System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      // 
      // displayPanelBg
      // 
      this.displayPanelBg.BackColor=System.Drawing.Color.FromArgb(101,101,101);
      this.displayPanelBg.Dock=System.Windows.Forms.DockStyle.Fill;
      this.displayPanelBg.Location=new System.Drawing.Point(0,30);
      this.displayPanelBg.Name="displayPanelBg";
      this.displayPanelBg.Size=new System.Drawing.Size(320,180);
      this.displayPanelBg.TabIndex=1;
      // 
      // titleBar1
      // 
      this.titleBar1.Dock=System.Windows.Forms.DockStyle.Top;
      this.titleBar1.Location=new System.Drawing.Point(0,0);
      this.titleBar1.Name="titleBar1";
      this.titleBar1.Size=new System.Drawing.Size(320,30);
      this.titleBar1.TabIndex=3;
      this.titleBar1.TitleImage=((System.Drawing.Image)(resources.GetObject("titleBar1.TitleImage")));
      // 
      // AboutScreen
      // 
      this.AutoScaleDimensions=new System.Drawing.SizeF(96F,96F);
      this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor=System.Drawing.Color.FromArgb(120,120,120);
      this.Controls.Add(this.tabControl);
      this.Controls.Add(this.displayPanelBg);
      this.Controls.Add(this.titleBar1);
      this.Name="AboutScreen";
      this.Size=new System.Drawing.Size(320,210);
      this.tabControl.ResumeLayout(false);
      this.tabPageAbout.ResumeLayout(false);
      this.tabPageEula.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private DisplayPanel displayPanelBg;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage tabPageAbout;
    private System.Windows.Forms.TabPage tabPageEula;
    private System.Windows.Forms.TextBox txtEula;
    private System.Windows.Forms.PictureBox piciLapLogo;
    private Cydania.GUI.WindowsMobile.ShadowedLabel lblBuildDate;
    private Cydania.GUI.WindowsMobile.ShadowedLabel lblVersion;
    private Cydania.GUI.WindowsMobile.ShadowedLabel lblILapLink;
    private Cydania.GUI.WindowsMobile.ShadowedLabel lblCopyright;
    private TitleBar titleBar1;
  }
}
