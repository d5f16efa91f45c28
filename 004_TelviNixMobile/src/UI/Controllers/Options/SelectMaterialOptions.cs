/*
 * Passes the currently selected material, if any, along with the material lines and the type of
 * the current action.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class SelectMaterialOptions : IControllerOptions
{
  public MaterialCode? SelectedMaterial { get; set; }
  public List<RecordMaterials> Lines { get; set; }
  public Type CurrentAction { get; set; }
}
