// Stand-in of CommunityToolkit.Maui (not served here): the members that the parts call, on Microsoft.Maui.Controls.
using System.Collections.ObjectModel;
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Core.Views;

/// <summary>One stroke of a DrawingView: its points in device-independent units, its colour and width.</summary>
public class DrawingLine
{
    public ObservableCollection<PointF> Points { get; set; } = [];

    public Color LineColor { get; set; } = Colors.Black;

    public float LineWidth { get; set; } = 5;
}
