/*
 * Sets up visual styles and GDI+ text rendering, then runs the Windows Forms message loop with
 * MainForm as the main window.
 */
using System;
using System.Windows.Forms;

namespace ColdplayUncertaintyCalculator
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
