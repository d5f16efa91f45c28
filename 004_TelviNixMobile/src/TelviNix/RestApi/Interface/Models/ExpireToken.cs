/*
 * DELETE /tokens/basic sends the logout token to expire and returns no body.
 */
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/tokens/basic", "DELETE")]
    public class ExpireToken : IReturnVoid
    {
        public string LogoutToken { get; set; }
    }
}
