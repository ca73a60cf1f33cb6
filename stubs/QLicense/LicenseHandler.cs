// Stand-in for the QLicense licensing library, which no package registry here serves. It holds only
// what the program calls: a licence is base64 of an XML document carrying an enveloped XML signature,
// checked with the public key of the publisher's certificate and then read into the licence type.
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace QLicense
{
    public enum LicenseStatus
    {
        UNDEFINED,
        VALID,
        INVALID,
        CRYPTO_ERROR
    }

    public static class LicenseHandler
    {
        /// <summary>
        /// Returns the licence read into licenseType when its signature holds for the certificate's
        /// key; otherwise null, with the status and a message.
        /// </summary>
        public static object ParseLicenseFromBASE64String(Type licenseType, string licenseString, byte[] certPubKeyData, out LicenseStatus licStatus, out string validationMsg)
        {
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            try
            {
                doc.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(licenseString.Trim())));
            }
            catch (Exception ex)
            {
                licStatus = LicenseStatus.INVALID;
                validationMsg = "The licence file is not readable: " + ex.Message;
                return null;
            }

            XmlNodeList signatures = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count != 1)
            {
                licStatus = LicenseStatus.INVALID;
                validationMsg = "The licence file is not signed";
                return null;
            }

            bool signatureHolds;
            try
            {
                SignedXml signedXml = new SignedXml(doc);
                signedXml.LoadXml((XmlElement)signatures[0]);
                // The one reference must be the whole document, so no part of it is left unsigned.
                signatureHolds = signedXml.SignedInfo.References.Count == 1
                    && ((Reference)signedXml.SignedInfo.References[0]).Uri == ""
                    && signedXml.CheckSignature(new X509Certificate2(certPubKeyData).PublicKey.Key);
            }
            catch (Exception)
            {
                signatureHolds = false;
            }
            if (!signatureHolds)
            {
                licStatus = LicenseStatus.CRYPTO_ERROR;
                validationMsg = "The licence's signature does not hold";
                return null;
            }

            try
            {
                signatures[0].ParentNode.RemoveChild(signatures[0]);
                object licence = new XmlSerializer(licenseType).Deserialize(new XmlNodeReader(doc));
                licStatus = LicenseStatus.VALID;
                validationMsg = string.Empty;
                return licence;
            }
            catch (Exception ex)
            {
                licStatus = LicenseStatus.INVALID;
                validationMsg = "The licence does not hold a licence: " + ex.Message;
                return null;
            }
        }
    }
}
