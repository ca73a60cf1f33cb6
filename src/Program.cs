using System;
using System.Windows.Forms;
using RENVABEX.Classes;
using RENVABEX.SMSSending;

namespace RALSARIO
{
    static class Program
    {
        /// <summary>
        /// Runs the monthly rollover and opens the bulk SMS window, only behind a valid licence.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            byte[] certPublicKeyData;
            if (new CheckLicence().AuthenticateMachine(out certPublicKeyData))
            {
                clsAccess.UpdateStartMonth();
                Application.Run(new MultipleSMS());
            }
        }
    }
}
