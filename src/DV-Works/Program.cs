using AlteVik;
using System;
using System.Windows.Forms;

namespace DV_Works
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Loaded before FormMain is created, so the chosen language is already set when
            // captions are read.
            AppConfiguration.LoadAppConfiguration();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault( false );
            Application.Run( new FormMain() );
        }
    }
}
