using System;
using System.Diagnostics;
using System.Windows.Forms;
using ElneNex.Forms;
using ElneNex.Properties;

namespace ElneNex
{
    /// <summary>
    /// The program's entry points.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the main window, then saves the user's settings.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
            Settings.Default.Save();
        }

        /// <summary>
        /// Opens a target, such as a URL, with the desktop's opener.
        /// </summary>
        public static void Start(string target)
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    Process.Start(target);
                }
                else
                {
                    // Mono's shell-execute never reaches xdg-open.
                    Process.Start("xdg-open", target);
                }
            }
            catch (Exception ex)
            {
                ex.ShowError();
            }
        }
    }
}
