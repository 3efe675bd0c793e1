/*
 * Starts the Windows Forms message loop on a single-threaded apartment thread, showing the form
 * from Form1.GetFormMainInstance.
 */
using System;
using System.Windows.Forms;

namespace CalibrationTools
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(Form1.GetFormMainInstance());
        }
    }
}
