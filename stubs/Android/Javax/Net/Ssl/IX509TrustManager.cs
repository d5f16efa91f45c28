// A plain stand-in of the Android host (javax.net.ssl.X509TrustManager) for the members that the binding
// parts implement; there is no Java VM behind it.
using Android.Runtime;

namespace Javax.Net.Ssl
{
	/// <summary>Decides whether the certificate chain of a TLS peer is trusted.</summary>
	[Register ("javax/net/ssl/X509TrustManager", "", "Javax.Net.Ssl.IX509TrustManagerInvoker")]
	public partial interface IX509TrustManager : IJavaObject
	{
		void CheckClientTrusted (Java.Security.Cert.X509Certificate [] chain, string authType);

		void CheckServerTrusted (Java.Security.Cert.X509Certificate [] chain, string authType);

		Java.Security.Cert.X509Certificate [] GetAcceptedIssuers ();
	}
}
