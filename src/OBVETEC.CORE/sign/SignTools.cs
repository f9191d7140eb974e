using System;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Agent_2.sign
{
    class SignTools
    {
        public static string Sign(X509Certificate2 cert, string data)
        {
            // Convert string to bytes
            var dataBytes = Encoding.UTF8.GetBytes(data);

            // Create a ContentInfo instance
            var content = new ContentInfo(dataBytes);

            // Create a SignedCms instance and set the content
            var signedCms = new SignedCms(content, detached: false);

            var signer = new CmsSigner(cert);
            signedCms.ComputeSignature(signer, silent: true);

            // Encode the CMS
            var encodedCms = signedCms.Encode();

            return Convert.ToBase64String(encodedCms);
        }
    }
}
