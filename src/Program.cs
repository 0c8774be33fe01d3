using System;
using System.Windows.Forms;

namespace PocketCTL
{
    static class Program
    {
        /// <summary>
        /// The main window holds the serial port and the logger over it.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormWindowsCTL());
        }
    }
}
