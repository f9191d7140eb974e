using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Text;
using FenneTia.Agent.Sign;
using Xunit;

namespace FenneTia.Tests
{
    public class SignServiceTests
    {
        public SignServiceTests() => TestEnvironment.Prepare();

        [Fact]
        public void SignsTextAttachedAndDetached()
        {
            var bundle = new KeyStoreLoader().ReloadStore().Single(b => b.Certificate.Thumbprint == TestEnvironment.Certificate.Thumbprint);
            var data = Encoding.UTF8.GetBytes("Проверка подписи");
            var service = new SignService();

            var attached = new SignedCms();
            // false gives an attached signature whose content is the signed data.
            attached.Decode(service.Sign(bundle, data, false));
            // true checks only the signature, not the certificate chain.
            attached.CheckSignature(true);
            Assert.Equal(data, attached.ContentInfo.Content);
            Assert.Equal(TestEnvironment.Certificate.Thumbprint, attached.SignerInfos[0].Certificate.Thumbprint);

            // true gives a detached signature: decoding it alone yields empty content.
            var detachedSignature = service.Sign(bundle, data, true);
            var withoutContent = new SignedCms();
            withoutContent.Decode(detachedSignature);
            Assert.Empty(withoutContent.ContentInfo.Content);
            // A detached signature verifies only when the original data is supplied with detached
            // set to true.
            var detached = new SignedCms(new ContentInfo(data), true);
            detached.Decode(detachedSignature);
            detached.CheckSignature(true);
        }
    }
}
