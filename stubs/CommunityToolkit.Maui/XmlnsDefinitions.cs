// Stand-in of CommunityToolkit.Maui (not served here): the XAML namespace under which pages name the toolkit's views.
using Microsoft.Maui.Controls;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]
