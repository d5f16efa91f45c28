/*
 * Builds the HTML for a truck load inventory action from the truck manifest template held in the
 * device configuration. The display and sync variants both run the same population step and differ
 * only in which populator output they return.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates.Html;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.TruckLoadInventory
{
  public class HtmlTruckManifestService : BaseHtmlDocumentService<TruckLoadInventoryAction>
  {
    private readonly TruckManifestTagValueRetriever retriever;
    private readonly DeviceConfig deviceConfig;

    public HtmlTruckManifestService(IDeviceConfigManager deviceConfigManager, TruckManifestTagValueRetriever retriever)
    {
      this.retriever = retriever;
      // Current is read once here, so a later replacement of the current device config is not
      // picked up by this instance.
      this.deviceConfig = deviceConfigManager.Current;
    }

    public override string CreateHtmlDocumentForDisplay(TruckLoadInventoryAction action)
    {
      return ReturnPopulatedDocument(action, x => x.PopulatedTemplate);
    }

    public override string CreateHtmlDocumentForSync(TruckLoadInventoryAction action)
    {
      return ReturnPopulatedDocument(action, x => x.TemplateForSync);
    }

    private string ReturnPopulatedDocument(TruckLoadInventoryAction action, System.Func<TruckManifestHtmlTemplatePopulator, string> getDocument)
    {
      // A new populator is built on every call, and Populate runs before getDocument reads either
      // output property.
      var populator = new TruckManifestHtmlTemplatePopulator(this.deviceConfig.HtmlTruckManifestTemplate, action, this.retriever);
      populator.Populate();

      return getDocument(populator);
    }
  }
}
