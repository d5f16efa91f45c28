/*
 * Extends SignatureInformation with further record ids that the same signature applies to; the
 * list starts empty, so by default the signature applies to no extra record.
 */
using System.Collections.Generic;

namespace TelviNix.RestApi.Interface.Models
{
    public class CustomerAuditSignatureInformation : SignatureInformation
    {
        public CustomerAuditSignatureInformation()
        {
            this.ApplyToAdditionalRecordIds = new List<int>();
        }

        public List<int> ApplyToAdditionalRecordIds { get; set; }
    }
}
