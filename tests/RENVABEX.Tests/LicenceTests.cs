/*
 * Checks that the licence gate refuses to start without a usable license.lic in three cases: no
 * file, a file that is not a licence, and a well-formed licence signed with a key other than the
 * certificate's. Each refusal is seen through the message boxes that Ui.Run answers with OK.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using RENVABEX.Classes;
using Xunit;

namespace RENVABEX.Tests
{
    public class LicenceTests : InEmptyFolder
    {
        private static bool Authenticate(out string shown)
        {
            bool allowed = false;
            byte[] certificate = null;
            // The texts of all boxes shown are joined into one string, so a single Contains check
            // can find a phrase in any of them.
            shown = string.Join(" | ", Ui.Run(() => allowed = new CheckLicence().AuthenticateMachine(out certificate), DialogResult.OK));
            // The certificate's key data must be handed out even when the licence is refused.
            Assert.NotEmpty(certificate);
            return allowed;
        }

        [Fact]
        public void WithoutLicenceFileTheStartAndTheCustomerLimitAreRefused()
        {
            string shown;
            Assert.False(Authenticate(out shown));
            Assert.Contains("Your copy of this application is not activated", shown);
            Assert.Null(new CheckLicence().GetLicence());
            clsAccess.sendToDatabase("Asha", "0", "0", "0", "9000000001", "N1", "North", "180", "01 May 2026");
            // With no licence, asking whether one more customer is allowed must throw once a
            // customer is stored.
            Assert.ThrowsAny<Exception>(() => new CheckLicence().NewCustomerAllowed());
        }

        [Fact]
        public void LicenceFileThatIsNoLicenceIsRefused()
        {
            File.WriteAllText("license.lic", "this is not a licence");
            string shown;
            Assert.False(Authenticate(out shown));
            Assert.Contains("not readable", shown);
        }

        [Fact]
        public void LicenceSignedWithAnotherKeyIsRefused()
        {
            XmlDocument doc = new XmlDocument();
            // A far-off expiry and a large customer limit leave the signature as the only reason
            // to refuse this licence.
            doc.LoadXml("<MyLicense><EnableFeature01>2099-01-01T00:00:00</EnableFeature01><NoOfCustomerAllowed>1000</NoOfCustomerAllowed></MyLicense>");
            using (RSA key = RSA.Create())
            {
                SignedXml signed = new SignedXml(doc) { SigningKey = key };
                // The empty URI and the enveloped transform sign the whole document, which is the
                // form the parser accepts. Only the freshly made RSA key differs from a genuine
                // licence.
                Reference reference = new Reference("");
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                signed.AddReference(reference);
                signed.KeyInfo = new KeyInfo();
                signed.KeyInfo.AddClause(new RSAKeyValue(key));
                signed.ComputeSignature();
                doc.DocumentElement.AppendChild(doc.ImportNode(signed.GetXml(), true));
            }
            File.WriteAllText("license.lic", Convert.ToBase64String(Encoding.UTF8.GetBytes(doc.OuterXml)));

            string shown;
            Assert.False(Authenticate(out shown));
            Assert.Contains("Their is problem in Licence", shown);
            Assert.Null(new CheckLicence().GetLicence());
        }
    }
}
