using FenneTia.Agent.Sign;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenneTia.Tests
{
    public class KeyStoreLoaderTests
    {
        public KeyStoreLoaderTests() => TestEnvironment.Prepare();

        [Fact]
        public void ListsValidCertificatesWithTheirSearchTitles()
        {
            var loader = new KeyStoreLoader();
            var certificates = loader.ReloadStore();

            // The title is the serial number, a space and the name, the text that sign commands
            // are matched against.
            var bundle = Assert.Single(certificates, b => b.Certificate.Thumbprint == TestEnvironment.Certificate.Thumbprint);
            Assert.Equal(TestEnvironment.Certificate.GetSerialNumberString() + " Тестов Тест", bundle.Title);
            Assert.True(bundle.Certificate.HasPrivateKey);
            // The expired certificate is imported too, so this checks it is left out.
            Assert.DoesNotContain(certificates, b => b.Certificate.Thumbprint == TestEnvironment.Expired.Thumbprint);
        }
    }
}
