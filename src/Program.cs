using System;
using System.IO;
using System.Windows.Forms;

namespace DalnoLio
{
    public static class Program
    {
        /// <summary>
        /// The program's folder. The database and the help images are read from here.
        /// </summary>
        public static string strFName = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);

        public static string sourceAccess = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(strFName, "DalnoLio.db");

        /// <summary>
        /// The category chosen for a sync. btnSync_Click resets it.
        /// </summary>
        public static string strSCategory = "";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
