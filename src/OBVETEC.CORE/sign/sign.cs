/*
 * Opens the current user's personal certificate store and reads how many certificates it holds.
 */
using System.Security.Cryptography.X509Certificates;

namespace Agent2.sign
{
    class SignTest
    {
        public void TestSign()
        {
            X509Store store = new X509Store("MY", StoreLocation.CurrentUser);
            // Without ReadWrite the store opens read-only, and OpenExistingOnly makes Open fail
            // instead of creating a missing store.
            store.Open(OpenFlags.OpenExistingOnly);
            var count = store.Certificates.Count;
        }
    }
}
