/*
 * Chooses the renderer for a dynamic form field by its runtime type and returns a new instance on
 * every call. Unsupported fields are drawn with the page-copy renderer. Calculated fields reuse
 * the plain text-box renderer, and decimal fields get the renderer that adds units of measure.
 */
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.DynamicForms
{
    public class DynamicFormRendererFactory
    {
        public IDynamicFormRenderer GetRendererFor(DynamicFormField formField)
        {
            IDynamicFormRenderer renderer;
            // C# takes the first matching type pattern and rejects a case already covered by an
            // earlier one, so a subtype must be listed before its base type.
            switch (formField)
            {
                case UnsupportedFormField _:
                case PageCopyFormField _:
                    renderer = new PageCopyRenderer();
                    break;
                case ReadOnlyCustomAssetPropertyFormField _:
                    renderer = new ReadOnlyCustomAssetPropertyRenderer();
                    break;
                case ReadOnlyCustomInfoPropertyFormField _:
                    renderer = new ReadOnlyCustomInfoPropertyRenderer();
                    break;
                case CalculatedFormField _:
                    renderer = new TextBoxRenderer();
                    break;
                case DecimalFormField _:
                    renderer = new DecimalTextBoxRenderer();
                    break;
                case TextBoxFormField _:
                    renderer = new TextBoxRenderer();
                    break;
                case CheckBoxFormField _:
                    renderer = new CheckboxRenderer();
                    break;
                case DropDownFormField _:
                    renderer = new DropDownRenderer();
                    break;
                case MonthYearDateEntryFormField _:
                    renderer = new MonthYearRenderer();
                    break;
                case WeekYearDateEntryFormField _:
                    renderer = new WeekYearRenderer();
                    break;
                case FullDateEntryFormField _:
                    renderer = new FullDateRenderer();
                    break;
                case RadioButtonFormField _:
                    renderer = new RadioButtonRenderer();
                    break;
                case TimeStampFormField _:
                    renderer = new TimeStampRenderer();
                    break;
                case SignatureFormField _:
                    renderer = new SignatureRenderer();
                    break;
                case RecordNoteFormField _:
                    renderer = new RecordNoteRenderer();
                    break;
                // A null field reaches this default too, because type patterns never match null,
                // so null and any unlisted field type both throw ArgumentException.
                default:
                    throw new ArgumentException("Unknown DynamicFormField", nameof(formField));
            }

            return renderer;
        }
    }
}
