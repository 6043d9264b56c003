using System;
using System.Windows.Forms;

namespace iLap.WindowsMobile
{
  static class Program
  {
    [STAThread]
    static void Main ()
    {
      FormMain form = new FormMain ();
      try
      {
        Application.Run (form);
      }
      catch (ObjectDisposedException) when (form.IsDisposed)
      {
        // FormMain closes itself in OnLoad when the licence is refused; Mono's Run then goes on
        // to show the disposed form. The program has ended.
      }
    }
  }
}
