using TelviNix.Mobile;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// The app's service wiring (IoC, IoC.RegisterSharedDependencies with TelviNixApp's own registrations).
/// </summary>
[Collection(AppHostCollection.Name)]
public class IoCTests
{
    public IoCTests(AppHost host) => host.Reset();

    [Theory]
    [InlineData(typeof(AppData))]
    [InlineData(typeof(MessageQueue))]
    [InlineData(typeof(TemporaryActionData))]
    [InlineData(typeof(IDeviceConfigManager))]
    [InlineData(typeof(DeliveryReceiptTemplateDocumentFactory))]
    [InlineData(typeof(IRangedTrackNumRuleRepository))]
    [InlineData(typeof(IDatabaseManager))]
    public void State_shared_across_screens_is_one_instance(Type service)
    {
        Assert.Same(Resolve(service), Resolve(service));
    }

    [Theory]
    [InlineData(typeof(IActionRepository))]
    [InlineData(typeof(IConfigRepository))]
    [InlineData(typeof(IGeolocationSelector))]
    [InlineData(typeof(IRangedTrackNumValidator))]
    [InlineData(typeof(IWorkflowRepository))]
    public void Repositories_and_validators_are_new_for_each_user(Type service)
    {
        var first = Resolve(service);

        Assert.NotNull(first);
        Assert.NotSame(first, Resolve(service));
    }

    private static object Resolve(Type service) =>
        typeof(IoC).GetMethod(nameof(IoC.Resolve), Type.EmptyTypes)!.MakeGenericMethod(service).Invoke(null, null);
}
