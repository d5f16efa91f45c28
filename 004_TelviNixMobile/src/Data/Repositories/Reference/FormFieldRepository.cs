/*
 * Looks up form fields in the reference database by form, by id, by field name, or by the custom
 * asset info type id stored in each field's JSON configuration. Table rows are turned into
 * FormField models, which keep the raw configuration JSON.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class FormFieldRepository : 
    BaseRepository<FormFieldTable, FormField>, IFormFieldRepository
{
    public FormFieldRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    public IEnumerable<FormField> GetFormFieldsFor(int formId)
        => GetListAsModels(ff => ff.FormId == formId);

    public FormField? GetFormFieldFor(int formFieldId)
        => GetFirstItemAsModel(ff => ff.Id == formFieldId);

    public FormField? GetFormFieldForCustomAssetInfoType(int customAssetInfoTypeId)
    {
        // Loads every form field and deserializes each configuration in memory, stopping at the
        // first match.
        return GetAll().FirstOrDefault(ff =>
            ff.ConfigurationJson.DeserializeToObject<FormFieldConfig>()!.CustomAssetInfoTypeId ==
            customAssetInfoTypeId);
    }
    
    public IEnumerable<FormField> GetFormFieldsForCustomAssetInfoType(int customAssetInfoTypeId)
    {
        // The filter is lazy, so the deserializing only runs when the result is enumerated.
        return GetAll().Where(ff =>
            ff.ConfigurationJson.DeserializeToObject<FormFieldConfig>()!.CustomAssetInfoTypeId ==
            customAssetInfoTypeId);
    }

    public IEnumerable<FormField> GetFormFieldsByName(IEnumerable<string> names)
    {
        // Lowercasing here and lower() in SQL make the name match case-insensitive. For example,
        // "Serial" and "SERIAL" both bind as "serial".
        var lowerNames = names.Select(n => n.ToLower());
        var inClause = string.Join(",", Enumerable.Repeat('?', lowerNames.Count()));
        // The {0} slot takes the comma-separated placeholders, one per name.
        var sql = """
                  select
                      ff.Id,
                      ff.FormId,
                      ff.FieldName,
                      ff.Configuration
                  from FormFields ff
                  where lower(ff.FieldName) in ({0})
                  """.FormatUsing(inClause);
        return QueryItemsAsModels(sql, lowerNames.ToArray());
    }

    protected override FormField ConvertToModel(FormFieldTable table)
    {
        return new()
        {
            ConfigurationJson = table.Configuration, FieldName = table.FieldName, FormId = table.FormId, Id = table.Id
        };
    }
}
