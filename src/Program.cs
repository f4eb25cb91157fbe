using System;
using System.Windows.Forms;

namespace ProductDB
{
    static class Program
    {
        /// <summary>
        /// Opens the viewer for the email given as the first argument.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new BDViewsDG(args[0]));
        }
    }
}
