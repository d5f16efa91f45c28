/*
 * Returns what a property-collection step gathered: a serial number and form field values keyed by
 * integer.
 */
using System.Collections.Generic;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Models;

public class CollectMissingPropertiesResult
{
  public string CollectedSerialNumber { get; set; }

  public IDictionary<int, DynamicFormFieldValue> CollectedProperties { get; set; }
}
