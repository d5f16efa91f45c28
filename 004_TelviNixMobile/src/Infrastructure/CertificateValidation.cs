/*
 * Certificate validation callback that accepts a server certificate only when the platform
 * reported no SSL policy errors, whatever the sender. The request host is passed along for
 * HttpWebRequest senders and as null for any other sender.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace TelviNix.Mobile.Infrastructure
{
    public class CertificateValidation
    {
        public static bool ServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            var request = sender as HttpWebRequest;

            return ValidateCertificate(request?.RequestUri.Host, certificate, sslPolicyErrors);
        }

        private static bool ValidateCertificate(string host, X509Certificate certificate, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors != SslPolicyErrors.None)
            {
                return false;
            }

            return true;
        }
    }
}
