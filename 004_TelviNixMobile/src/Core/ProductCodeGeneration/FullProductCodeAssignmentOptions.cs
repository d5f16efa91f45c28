/*
 * Holds flags and a prompt title for full product code assignment. The flags default to false and
 * the prompt defaults to a localized view title.
 */
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Core.ProductCodeGeneration
{
  public class FullProductCodeAssignmentOptions
  {
    public bool CanCollectPressure { get; set; }
    public bool ShouldValidateWorkingPressure { get; set; }
    public bool ShouldReclassifyAssetsToEmptyFirst { get; set; }
    public bool ShouldGenerateEmptyProductCodesForUnknownAssets { get; set; }

    public string FullProductCodeSelectionPrompt { get; set; } = LocalizableStrings.ViewTitleSelectFullProductCode;
  }
}
