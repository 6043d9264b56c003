/*
 * Shows an about page and a license-agreement page in a tab control, and implements IScreen so a
 * screen controller can show and close it. When a non-null site is assigned, it fetches a title
 * bar and settings from the site's services and fills the license text, the build and expiry line,
 * and the version label. ApplicationExpirationDate must be set before Site, because the build line
 * reads it only at that moment. Deactivate, OnOKClicked and OnCloseClicked always return true.
 */
using System;
using Cydania.iLap;
using Cydania.iLap.WindowsMobile.Controls;
using System.Diagnostics;
using System.Windows.Forms;
using Gps=Cydania.Gps;                 
using Cydania.UnitConverter;
using Cydania.GUI.WindowsMobile;

namespace Cydania.iLap.WindowsMobile.Controls
{
  public partial class AboutScreen : UserControl,IScreen
  {
    IScreenController screenController=null;
    ITitleBar titleBar;
    ISettings settings=null;
    /// <summary>
    /// Defaults to DateTime.MaxValue, so if no caller sets it, the build label shows that date as
    /// the expiry.
    /// </summary>
    protected DateTime applicationExpirationDate=DateTime.MaxValue;

    public AboutScreen()
    {
      InitializeComponent();
    }

    #region IScreen Members

    public void Activate()
    {
      if (titleBar!=null)
      {
        titleBar.CloseButtonVisible=true;
        titleBar.CloseButtonEnabled=true;
      }
      // Returns to the About tab every time the screen is shown, even if the license tab was left
      // open.
      tabControl.SelectedIndex=0;
    }

    public bool Deactivate()
    {
      return true;
    }

    public IScreenController ScreenController
    {
      get
      {
        return screenController;
      }
      set
      {
        screenController=value;
      }
    }

    public bool OnOKClicked()
    {
      return true;
    }
    
    public bool OnCloseClicked()
    {
      return true;
    }

    public ScreenOrientation Orientation
    {
      get
      {
        // This screen always asks for landscape orientation.
        return ScreenOrientation.Landscape;
      }
    }

		public void OnKeyDownEx(System.Windows.Forms.KeyEventArgs e)
		{
		}


    #endregion

    public override System.ComponentModel.ISite Site 
    {
      get 
      {
        return base.Site;
      }

      set
      {
        base.Site=value;
        // Services are looked up only when a non-null site is assigned; clearing the site keeps
        // the earlier titleBar and settings values.
        if (Site!=null)
        {
          titleBar=Site.GetService(typeof(Cydania.iLap.WindowsMobile.Controls.ITitleBar)) as Cydania.iLap.WindowsMobile.Controls.ITitleBar;
          settings=Site.GetService(typeof(Cydania.iLap.ISettings)) as Cydania.iLap.ISettings;
          if (settings!=null)
          {
            txtEula.Text=settings.EndUserLicenseAgreement;
            // The expiry is read once here, so a later change to ApplicationExpirationDate does
            // not update the label.
            lblBuildDate.LabelText="Built "+settings.ApplicationBuildDate.ToShortDateString()+" (Expires "+ApplicationExpirationDate.ToShortDateString()+")";
            lblVersion.LabelText="Version "+settings.ApplicationVersion.ToString(2);
          }
        }
      }
    }

    private void txtEula_KeyPress(object sender, KeyPressEventArgs e)
    {
       // Marking every key press as handled stops the license text from being edited.
       e.Handled = true;
    }


    private void lblILapLink_Click(object sender, EventArgs e)
    {
      Process.Start("http://www.product-site.example","");
    }

		public DateTime ApplicationExpirationDate
		{
			get
			{
				return applicationExpirationDate;
			}

			set
			{
				applicationExpirationDate=value;
			}
		}
  }
}
