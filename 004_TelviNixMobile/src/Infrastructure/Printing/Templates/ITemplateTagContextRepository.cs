/*
 * Exposes the list of template tag types that a repository treats as enumerable.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates
{
    public interface ITemplateTagContextRepository
    {
        List<TemplateTagTypes> EnumerableTemplateTagTypes { get; }
    }
}
