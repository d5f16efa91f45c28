using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Models.DynamicForms;

/// <summary>
/// Job: the forms the customer configured for a screen are shown before or after it, in their
/// sequence, with the fields configured for them (e.g. the field that collects a custom asset
/// property).
/// </summary>
[Collection(AppHostCollection.Name)]
public class DynamicFormLookupTests
{
    private readonly AppHost host;

    public DynamicFormLookupTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        host.Reference(c =>
        {
            c.Insert(new FormTable { Id = 1, Title = "Safety check" });
            c.Insert(new FormTable { Id = 2, Title = "No fields" });
            c.Insert(new FormTable { Id = 3, Title = "Notes" });
            c.Insert(new FormTable { Id = 4, Title = "Sign off" });
            c.Insert(new FormFieldTable { Id = 1, FormId = 1, FieldName = "Valve", Configuration = """{"CustomAssetInfoTypeId":105}""" });
            c.Insert(new FormFieldTable { Id = 2, FormId = 3, FieldName = "Comment", Configuration = "{}" });
            c.Insert(new FormFieldTable { Id = 3, FormId = 4, FieldName = "Signature", Configuration = "{}" });
            c.Insert(new FormSetTable { Id = 10, Name = "Before notes" });
            c.Insert(new FormSetTable { Id = 11, Name = "After notes" });
            c.Insert(new FormSetSequenceTable { Id = 1, FormSetId = 10, FormId = 1, Sequence = 2, DisplayCondition = "0" });
            c.Insert(new FormSetSequenceTable { Id = 2, FormSetId = 10, FormId = 3, Sequence = 1, DisplayCondition = "0" });
            c.Insert(new FormSetSequenceTable { Id = 3, FormSetId = 10, FormId = 2, Sequence = 0, DisplayCondition = "0" });
            c.Insert(new FormSetSequenceTable { Id = 4, FormSetId = 11, FormId = 4, Sequence = 1, DisplayCondition = "1" });
            c.Insert(new FormSetRuleTable { Id = 1, FormSetId = 10, ReferenceView = "AssetNotes", DisplayCondition = "0", ActionIdFilter = "3,4", SpecificityScore = 5 });
            c.Insert(new FormSetRuleTable { Id = 2, FormSetId = 11, ReferenceView = "ViewNotes", DisplayCondition = "1" });
        });
    }

    [Fact]
    public void ScreenShowsItsConfiguredFormsInSequence()
    {
        var forms = IoC.Resolve<IDynamicFormRepository>();

        var before = forms.GetFormsFor(MobileViews.ViewNotes, DynamicFormDisplayCondition.Pre).ToList();
        var after = forms.GetFormsFor(MobileViews.ViewNotes, DynamicFormDisplayCondition.Post).ToList();

        Assert.Equal(new[] { "Notes", "Safety check" }, before.Select(f => f.Title));
        Assert.Equal("3,4", before[0].ActionIdFilter);
        Assert.Equal(5, before[0].SpecificityScore);
        Assert.Equal(DynamicFormDisplayCondition.Pre, before[0].DisplayCondition);
        Assert.Equal("Sign off", Assert.Single(after).Title);
        Assert.Empty(forms.GetFormsFor(MobileViews.AssetNotes, DynamicFormDisplayCondition.Post));
    }

    [Fact]
    public void FormFieldsAreFoundByFormNameOrCustomAssetProperty()
    {
        var fields = IoC.Resolve<IFormFieldRepository>();

        Assert.Equal(new[] { "Comment" }, fields.GetFormFieldsFor(3).Select(f => f.FieldName));
        var valve = Assert.Single(fields.GetFormFieldsForCustomAssetInfoType(105));
        Assert.Equal("Valve", valve.FieldName);
        Assert.Equal(105, valve.Config.CustomAssetInfoTypeId);
        Assert.Equal(new[] { 1, 3 }, fields.GetFormFieldsByName(new[] { "VALVE", "signature" }).Select(f => f.Id).OrderBy(id => id));
    }
}
