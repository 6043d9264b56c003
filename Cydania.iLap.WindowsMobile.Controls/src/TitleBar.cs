/*
 * Shows a caller-supplied image docked at the left of a background strip. Setting TitleImage
 * resizes the image box to the image's width and the bar's height, repaints the control and raises
 * TitleImageChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cydania.iLap;

namespace Cydania.iLap.WindowsMobile.Controls
{
  public partial class TitleBar : UserControl
  {
    public TitleBar()
    {
      InitializeComponent();
    }

    public Image TitleImage
    {
      get 
      { 
        return picTitle.Image; 
      }

      set
      {
        // Assigning the same image again returns early, with no repaint and no event.
        if (value==picTitle.Image)
          return;
        picTitle.Image=value;
        // A 120x50 image on a 30-high bar gets a 120x30 box; a null image collapses the box to
        // zero width.
        if (picTitle.Image!=null)
          picTitle.Size=new System.Drawing.Size(picTitle.Image.Size.Width,Height);
        else
          picTitle.Size=new System.Drawing.Size(0,Height);
        Refresh();
        OnTitleImageChanged();
      }
    }
  
    public event EventHandler TitleImageChanged;
  
    protected virtual void OnTitleImageChanged()
    {
      if (TitleImageChanged!=null)
        TitleImageChanged(this,EventArgs.Empty);
    }

  }
}
