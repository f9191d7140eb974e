using System.Security.Cryptography.Pkcs;

namespace FenneTia.Agent.Sign
{
    public class SignService
    {
        public byte[] Sign(CertBundle certBundle, byte[] dataToSign, bool detached)
        {
            var contentInfo = new ContentInfo(dataToSign);
            // With detached true, the encoded signature omits dataToSign; verifiers must supply it
            // separately.
            var signedCms = new SignedCms(contentInfo, detached);

            var cmsSigner = new CmsSigner(certBundle.Certificate);
            signedCms.ComputeSignature(cmsSigner, silent: true);

            return signedCms.Encode();
        }
    }
}
