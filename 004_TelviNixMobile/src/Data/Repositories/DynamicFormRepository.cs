/*
 * Loads dynamic form definitions, and the fields of those forms, from local storage. GetFormsFor
 * finds the forms that form set rules attach to a reference form under one display condition.
 * GetFormFieldsFor, GetFormFieldFor and GetFormFieldsByName read field rows by form, by id or by
 * name. Every field query renames the Configuration column to ConfigurationJson so that it fills
 * that FormField property. GetForm returns only a form's header values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class DynamicFormRepository : IDynamicFormRepository
    {
        private readonly IDatabaseManager databaseManager;

        public DynamicFormRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// Returns all fields of the form in the order the query yields them. A form with no fields
        /// gives no rows.
        /// </summary>
        public IEnumerable<FormField> GetFormFieldsFor(int formId)
        {
            using (var db = this.databaseManager.ConnectionFor<FormFieldTable>())
            {
                return db.Query<FormField>(
                   @"select
                                    ff.Id,
                                    ff.FormId,
                                    ff.FieldName,
                                    ff.Configuration as ConfigurationJson
                                from FormFields ff
                                where ff.FormId = ?", formId);
            }
        }

        /// <summary>
        /// Each row pairs a form with one rule's filter columns, SpecificityScore and its place in
        /// the sequence. A form reached through several rules or sequence entries therefore appears
        /// several times. The display condition is passed as its int value.
        /// </summary>
        public IEnumerable<DynamicForm> GetFormsFor(int referenceFormId, DynamicFormDisplayCondition condition)
        {
            using (var db = this.databaseManager.ConnectionFor<FormSetRuleTable>())
            {
                // The exists clause drops forms that have no fields. Ordering by fss.Sequence
                // returns the forms in their configured step order.
                var forms = db.Query<DynamicForm>(
                   @"select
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
                                    where fsr.ReferenceFormId = ?
                                    and fsr.DisplayCondition = ?
                                    and exists (select 1 from FormFields where FormId = f.Id)
                                    order by fss.Sequence",
                    referenceFormId, (int)condition);
                
                return forms;
            }
        }

        /// <summary>
        /// Only Id, Title and Version are filled. The result is null for an unknown id.
        /// </summary>
        public DynamicForm GetForm(int formId)
        {
            using (var db = this.databaseManager.ConnectionFor<FormTable>())
            {
                return db.Table<FormTable>()
                    .Where(f => f.Id == formId)
                    .Select(f => new DynamicForm { Id = f.Id, Title = f.Title, Version = f.Version })
                    .SingleOrDefault();
            }
        }

        /// <summary>
        /// Returns null when no field has the id.
        /// </summary>
        public FormField GetFormFieldFor(int formFieldId)
        {
            using (var db = this.databaseManager.ConnectionFor<FormFieldTable>())
            {
                return db.Query<FormField>(
                        @"select
                                    ff.Id,
                                    ff.FormId,
                                    ff.FieldName,
                                    ff.Configuration as ConfigurationJson
                                from FormFields ff
                                where ff.Id = ?", formFieldId).FirstOrDefault();
            }
        }

        /// <summary>
        /// Matching ignores case because both the stored FieldName and each given name are
        /// lowercased.
        /// </summary>
        public IEnumerable<FormField> GetFormFieldsByName(IEnumerable<string> names)
        {
            var namesArray = names.Select(n => n.ToLower());
            // Builds one ? per name, so ["Temp", "pH"] gives "?,?" and the clause reads in (?,?),
            // bound to "temp" and "ph".
            string repeatedPlaceholders = string.Join(",", Enumerable.Repeat('?', namesArray.Count()));
            using (var db = this.databaseManager.ConnectionFor<FormFieldTable>())
            {
                // FormatUsing puts the placeholder list in place of {0}, and the lowered names are
                // passed as the bound arguments in the same order.
                return db.Query<FormField>(
                        @"select
                                    ff.Id,
                                    ff.FormId,
                                    ff.FieldName,
                                    ff.Configuration as ConfigurationJson
                                from FormFields ff
                                where lower(ff.FieldName) in ({0})".FormatUsing(repeatedPlaceholders),
                                namesArray.ToArray());
            }
        }
    }
}
