/*
 * Names the template tag types that a recent payments receipt treats as enumerable: completed
 * payments overall, cash payments and check payments.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

namespace TelviNix.Mobile.Infrastructure.Printing.RecentPaymentsReceipts
{
  public class RecentPaymentsTemplateTagContextRepository : ITemplateTagContextRepository
  {
    private static readonly List<TemplateTagTypes> enumerableTemplateTagTypes = new List<TemplateTagTypes>
    {
      TemplateTagTypes.CompletedPayments,
      TemplateTagTypes.CompletedCashPayments,
      TemplateTagTypes.CompletedCheckPayments
    };

    public List<TemplateTagTypes> EnumerableTemplateTagTypes
    {
      get
      {
        // The same static list instance is returned on every call, so a caller that changes it
        // affects all later callers.
        return enumerableTemplateTagTypes;
      }
    }
  }
}
