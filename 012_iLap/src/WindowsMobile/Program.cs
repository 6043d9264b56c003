using System;
using System.Windows.Forms;

namespace iLap.WindowsMobile
{
  static class Program
  {
    [STAThread]
    static void Main ()
    {
      Application.Run (new FormMain ());
    }
  }
}
