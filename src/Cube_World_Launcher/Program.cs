using System;
using System.Windows.Forms;

namespace Cube_World_Launcher
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Both settings above must be applied before the first form is created here.
            Application.Run(new Form1());
        }
    }
}
