/*
 * Reads form fields by field id, by the form that holds them, by a set of names, or by custom
 * asset info type.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface IFormFieldRepository
{
    FormField GetFormFieldFor(int formFieldId);
    IEnumerable<FormField> GetFormFieldsFor(int formId);
    IEnumerable<FormField> GetFormFieldsByName(IEnumerable<string> names);
    IEnumerable<FormField> GetFormFieldsForCustomAssetInfoType(int customAssetInfoTypeId);
}
