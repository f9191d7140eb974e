/*
 * Reads the current user's personal certificate store and turns each certificate that has not
 * expired into a CertBundle. Its title is searchable text: serial number, surname, given name and
 * organisation tax id from the subject, joined by spaces with missing parts dropped. The list is
 * built on construction and rebuilt by ReloadStore, which closes and reopens the single store
 * shared by all instances.
 */
using Sentry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace FenneTia.Agent.Sign
{
    public class KeyStoreLoader
    {
        private const string OID_SURNAME = "SN";
        private const string OID_NAME = "G";
        private const string OID_INN_ORG = "ИНН ЮЛ";
        private const string DATETIME_FORMAT = "dd.MM.yyyy HH:mm:ss";

        private static readonly X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        public List<CertBundle> StoreCollection { get; private set; }

        public KeyStoreLoader()
        {
            LoadStore();
        }

        private List<CertBundle> LoadStore()
        {
            // OpenExistingOnly opens the store read-only and fails if it does not exist, instead
            // of creating it.
            store.Open(OpenFlags.OpenExistingOnly);
            var collection = store.Certificates;

            var certList = new List<X509Certificate2>();
            var enumerator = collection.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var cert = enumerator.Current;
                // Only expiry is checked, so certificates whose NotBefore is still in the future
                // are kept.
                if (cert.NotAfter > DateTime.Now) certList.Add(cert);
            }
            StoreCollection = certList.Select(cert => new CertBundle(BuildTitleString(cert), cert)).ToList();
            SentrySdk.AddBreadcrumb($"Store loaded with {certList.Count} certificates", "KeyStore");
            return StoreCollection;
        }

        private string BuildTitleString(X509Certificate2 cert)
        {
            var o_surname = "";
            var o_name = "";
            var o_inn = "";
            // The subject is split on comma-space into key=value pairs. For example, "SN=Surname,
            // G=Given" gives surname Surname and name Given.
            var incomeOid = cert.Subject.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var key in incomeOid)
            {
                var subKey = key.Split('=');
                // A pair whose value contains '=' splits into more than two parts and is skipped.
                // Unknown keys fall through unchanged.
                if (subKey.Length == 2)
                {
                    switch (subKey[0])
                    {
                        case OID_SURNAME:
                            o_surname = subKey[1];
                            continue;
                        case OID_NAME:
                            o_name = subKey[1];
                            continue;
                        case OID_INN_ORG:
                            o_inn = subKey[1];
                            continue;
                    }
                }
            }

            var arrTitle = new string[] { cert.GetSerialNumberString(), o_surname, o_name, o_inn };
            // Empty parts are dropped so no double spaces appear. For example, serial 0A1B with
            // only a surname yields "0A1B Surname".
            return string.Join(" ", arrTitle.Where(s => !string.IsNullOrEmpty(s)));
        }

        public List<CertBundle> ReloadStore()
        {
            store.Close();
            return LoadStore();
        }
    }

    public class CertBundle
    {
        public CertBundle(string title, X509Certificate2 certificate)
        {
            Title = title;
            Certificate = certificate;
        }

        public string Title { set; get; }
        public X509Certificate2 Certificate { set; get; }
    }
}
