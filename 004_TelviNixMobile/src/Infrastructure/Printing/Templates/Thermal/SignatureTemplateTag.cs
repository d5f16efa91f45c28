/*
 * Image tag whose TextOnlyPlaceholder is fixed to a signature marker string.
 */
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal
{
    public class SignatureTemplateTag : ImageTemplateTag
    {
        public override string TextOnlyPlaceholder => "{SIGNATURE}";
    }
}
