using System;
using System.Windows.Forms;

namespace ElneNex
{
    /// <summary>
    /// Provides helpers for exceptions.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Shows the exception's message in an error message box.
        /// </summary>
        public static void ShowError(this Exception exception)
        {
            MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
