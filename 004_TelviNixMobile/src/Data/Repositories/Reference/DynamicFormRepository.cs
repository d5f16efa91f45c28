/*
 * Reads form definitions from the reference database by joining form-set rules to their form sets,
 * the sequence table and the forms, so each result row is a form together with the rule filters,
 * specificity score, display condition and sequence that selected it. Each lookup appends its own
 * where clause to the shared select text and maps rows straight to DynamicForm through the base
 * repository.
 */
using System.Linq.Expressions;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class DynamicFormRepository : BaseRepository<DynamicForm, DynamicForm>, IDynamicFormRepository
{
    /// <summary>
    /// The joins yield one row per rule, sequence entry and form, so the same form can come back
    /// more than once when several rules or sequences reach it.
    /// </summary>
    private const string BaseQuery = """
                                        select
                                        f.*,
                                        fsr.Id as FormSetRuleId,
                                        fsr.ActionIdFilter,
                                        fsr.AnalyteIdFilter,
                                        fsr.AssetFamilyIdFilter,
                                        fsr.AssetCatIdFilter,
                                        fsr.AssetGroupIdFilter,
                                        fsr.AssetTypeIdFilter,
                                        fsr.HolderIdFilter,
                                        fsr.LocationIdFilter,
                                        fsr.OwnershipIdFilter,
                                        fsr.SubActionIdFilter,
                                        fsr.UseStateIdFilter,
                                        fsr.SpecificityScore,
                                        fss.DisplayCondition,
                                        fss.Sequence
                                    from FormSetRules fsr
                                    join FormSets fs on fs.Id = fsr.FormSetId
                                    join FormSetSequence fss on fss.FormSetId = fs.Id
                                    join Forms f on f.Id = fss.FormId
                                 """;
    
    public DynamicFormRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    public IEnumerable<DynamicForm> GetFormsFor(int referenceFormId, DynamicFormDisplayCondition condition)
    {
        // The appended literal starts with a blank line, which puts a line break between the
        // shared select and the where clause. The exists test drops forms that have no FormFields
        // rows.
        return QueryItemsAsModels(BaseQuery +
                                  """
                                  
                                  where fsr.ReferenceFormId = ?
                                  and fsr.DisplayCondition = ?
                                  and exists (select 1 from FormFields where FormId = f.Id)
                                  order by fss.Sequence
                                  """, referenceFormId, (int)condition);
    }

    public IEnumerable<DynamicForm> GetFormsFor(int referenceFormId)
    {
        return QueryItemsAsModels(BaseQuery +
                                  """
                                  
                                  where fsr.ReferenceFormId = ?
                                  and exists (select 1 from FormFields where FormId = f.Id)
                                  order by fss.Sequence
                                  """, referenceFormId);
    }

    public IEnumerable<DynamicForm> GetFormsFor(MobileViews mobileView, DynamicFormDisplayCondition condition)
    {
        // One placeholder is built per mapped reference view. For example, three views give
        // "?,?,?", and the argument list holds the three views followed by the condition, in the
        // same order as the placeholders.
        var views = ReferenceViews.GetAllReferenceViewsMappedTo(mobileView);
        var inClause = string.Join(",", Enumerable.Repeat('?', views.Length));
        var queryArgs = new List<object>();
        queryArgs.AddRange(views);
        queryArgs.Add((int)condition);
        return QueryItemsAsModels(BaseQuery +
        $"""

         where fsr.ReferenceView in ({inClause})
         and fsr.DisplayCondition = ?
         and exists (select 1 from FormFields where FormId = f.Id)
         order by fss.Sequence
         """, queryArgs.ToArray());
    }

    public DynamicForm? GetForm(int formId)
    {
        // No field-existence filter applies here, and only the first matching row is kept when
        // joins repeat the form.
        return QueryItemsAsModels(BaseQuery + " where f.Id = ?", formId).FirstOrDefault();
    }

    /// <summary>
    /// The table type and the model type are the same class, so rows pass through unchanged.
    /// </summary>
    protected override DynamicForm ConvertToModel(DynamicForm table)
        => table;
}
