// Stand-in of ServiceStack.Client (not served here): AES encryption of a text with a given key and IV.
using System.Security.Cryptography;
using System.Text;

namespace ServiceStack;

/// <summary>AES (CBC, PKCS7 padding) helpers.</summary>
public static class AesUtils
{
    /// <summary>Encrypts the UTF-8 bytes of the text and returns them in Base64.</summary>
    public static string Encrypt(string text, byte[] cryptKey, byte[] iv)
    {
        using var aes = Aes.Create();
        aes.Key = cryptKey;
        var encrypted = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv, PaddingMode.PKCS7);
        return Convert.ToBase64String(encrypted);
    }
}
