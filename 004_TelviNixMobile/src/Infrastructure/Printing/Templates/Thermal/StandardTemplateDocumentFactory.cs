/*
 * Turns template source text into a TemplateDocument through the given TemplateParser, returning
 * null without parsing when the text has no value.
 */
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal
{
    public class StandardTemplateDocumentFactory
    {
        private readonly TemplateParser templateParser;

        public StandardTemplateDocumentFactory(TemplateParser templateParser)
        {
            this.templateParser = templateParser;
        }

        public TemplateDocument CreateTemplateDocument(string template)
        {
            if (template.DoesNotHaveValue())
            {
                return null;
            }

            return templateParser.Parse(template);
        }
    }
}
