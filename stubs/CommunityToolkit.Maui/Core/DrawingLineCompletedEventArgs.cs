// Stand-in of CommunityToolkit.Maui (not served here): the members that the parts call, on Microsoft.Maui.Controls.
using CommunityToolkit.Maui.Core.Views;

namespace CommunityToolkit.Maui.Core;

/// <summary>Raised by a DrawingView when a line has been drawn to its end.</summary>
public class DrawingLineCompletedEventArgs(DrawingLine lastDrawingLine) : EventArgs
{
    public DrawingLine LastDrawingLine { get; } = lastDrawingLine;
}
