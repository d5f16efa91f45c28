namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// A signature image (base64) with the name of the person who signed.
    /// </summary>
    public class SignatureInformation
    {
        public string Image { get; set; }
        public string SignersName { get; set; }
    }
}
