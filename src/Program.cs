/*
 * Starts the launcher's Main form unless another process with the same name is already running, in
 * which case it warns and exits.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using EF.API.Shell.Forms;

namespace Eastern_Front_Launcher
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // The count includes this process, so more than one means another instance exists;
            // Main then ends without starting a message loop.
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                MessageBox.Show("An instance of the Eastern Front Launcher is already running.", null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Application.Exit();
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Main());
            }
        }
    }
}
