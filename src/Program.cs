/*
 * Starts the program by running the main report form until it closes.
 */
using System;
using System.Windows.Forms;

namespace OmniPodSettingsReport
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmMain());
        }
    }
}
