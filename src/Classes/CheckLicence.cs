/*
 * Checks the application's licence. The public-key certificate embedded as a resource is loaded
 * into _certPubicKeyData, and LicenseHandler then parses and verifies license.lic from the current
 * working directory against it. GetLicence returns the parsed MyLicense, or null when there is no
 * file. AuthenticateMachine turns the parse status and an expiry comparison into a yes/no answer,
 * showing warning dialogs on refusal. NewCustomerAllowed compares the licence's customer limit
 * with the row count of the CustomerDetails table. Each public method reloads the certificate
 * itself, so no call order between them is needed.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RALSARIO;
using DataAccessLayer;
using DemoLicense;
using QLicense;

namespace RENVABEX.Classes
{
    class CheckLicence
    {

        // The certificate's public key and signature format, BASE64 encoding.
        // It is read from the embedded LicenseVerify.cer resource.
        private byte[] _certPubicKeyData;

        /// <summary>
        /// Returns whatever the parser produced, cast to MyLicense; the status and error message it
        /// reports are not examined here.
        /// </summary>
        public MyLicense GetLicence()
        {
            string errMessage = string.Empty;
            LicenseStatus status = LicenseStatus.UNDEFINED;
            Assembly assem = Assembly.GetExecutingAssembly();
            using (MemoryStream memStream = new MemoryStream())
            {
                Stream stream1 = assem.GetManifestResourceStream("RENVABEX.LicenseVerify.cer");
                stream1.CopyTo(memStream);
                _certPubicKeyData = memStream.ToArray();
            }
            if (File.Exists("license.lic"))
            {
                string licString = File.ReadAllText("license.lic");               
                return LicenseHandler.ParseLicenseFromBASE64String(typeof(MyLicense), licString, _certPubicKeyData, out status, out errMessage) as MyLicense;

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Authenticate a computer based the data from license file.
        /// </summary>
        /// <param name="certPublicKeyDataOut">Pass the Public key from the
        /// license supplied by the publisher out parameter</param>
        public Boolean AuthenticateMachine(out byte[] certPublicKeyDataOut)
        {

            MyLicense license = null;
            string errMessage = string.Empty;
            LicenseStatus status = LicenseStatus.UNDEFINED;
            Assembly assem = Assembly.GetExecutingAssembly();         

            using (MemoryStream memStream = new MemoryStream())
            {
                Stream stream1 = assem.GetManifestResourceStream("RENVABEX.LicenseVerify.cer");
                stream1.CopyTo(memStream);               
                _certPubicKeyData = memStream.ToArray();
            }

            // A missing file is mapped to INVALID, so it falls into the default branch below and
            // shows the not-activated message.
            if (File.Exists("license.lic"))
            {
                string licString = File.ReadAllText("license.lic");

                license = LicenseHandler.ParseLicenseFromBASE64String(typeof(MyLicense), licString, _certPubicKeyData, out status, out errMessage) as MyLicense;

            }
            else {
                status = LicenseStatus.INVALID;
                errMessage = "Your copy of this application is not activated";
            }


            // The out parameter gets the loaded certificate bytes on every branch, as C# requires
            // before any return.
            switch (status)
            {
                case LicenseStatus.VALID:
                    certPublicKeyDataOut = _certPubicKeyData;
                    // check for Licence 
                    DateTime nistDate;
                    // If the date lookup throws for any reason, the local machine clock is used
                    // instead.
                    try
                    {
                        nistDate = GetCurrentDate.GetNistDate(true);
                    }
                    catch (Exception)
                    {
                        nistDate = DateTime.Now;
                    }
                          
                    // EnableFeature01 is used as the expiry instant. A current date even one tick
                    // later gives a positive result and the licence is refused, while an earlier
                    // date passes.
                    int result = nistDate.CompareTo(license.EnableFeature01);
                    if (result > 0)
                    {
                        errMessage = "Your Licence has been Expried please request for Renew";

                        MessageBox.Show(errMessage, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    else if (result == 0)
                    {
                        // its last day for license
                        var xDoc = new System.Xml.Linq.XDocument(
                            new System.Xml.Linq.XElement("root",
                            new System.Xml.Linq.XElement("LicenceExpried", "true")));
                        // Only exactly equal DateTime values reach this branch. It writes a marker
                        // XML document to foo.xml in the working directory and still returns true.
                        xDoc.Save("foo.xml");
                    }
                    return true;

                case LicenseStatus.CRYPTO_ERROR:
                    errMessage = "Their is problem in Licence \n Please request for another Licence";
                    MessageBox.Show(errMessage, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    certPublicKeyDataOut = _certPubicKeyData;
                    return false;

                // Covers INVALID and every other status not matched above, showing the parser's
                // message or the not-activated text set earlier.
                default:
                    MessageBox.Show(errMessage, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    certPublicKeyDataOut = _certPubicKeyData;
                    return false;
            }
        }

        public bool NewCustomerAllowed()
        {
            try
            {
                SQLiteDatabase sqLiteDatabase = new SQLiteDatabase();
                // A single scalar count of every row in CustomerDetails.
                var count = sqLiteDatabase.ExecuteScalar(string.Format("select count(*) as total_cus from CustomerDetails"));
                int noOfUsers = Convert.ToInt32(count);
                // Allowed only while the count is strictly below the limit. With
                // NoOfCustomerAllowed of 5, four existing customers give true and five give false.
                if (GetLicence().NoOfCustomerAllowed > noOfUsers)
                {
                    return true;
                }
                else
                {                   
                    return false;
                }


            }
            catch (Exception)
            {

                // Rethrows unchanged, so database and licence errors reach the caller.
                throw;
            }
        }
    }
}
