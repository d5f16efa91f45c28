/*
 * Immutable pairing of a menu label with the action to run when it is chosen.
 */
using System;

namespace TelviNix.Mobile.UI.Controllers.Models;

public class MenuOption
{
  public MenuOption(string text, Action executeAction)
  {
    Text = text;
    Execute = executeAction;
  }

  public string Text { get; }
  public Action Execute { get; }
}
