/*
 * A login-domain modal. Domain is read-only and Username is write-only. DomainTextChanged has no
 * arguments, so its handler reads Domain and can update CanLogin.
 */
using System;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDomainEntryAdapter : IModalAdapter
    {
        Action Login { set; }

        Action DomainTextChanged { set; }

        bool CanLogin { set; }

        String Domain { get; }

        String Username { set; }
    }
}
