// Stand-in for the Xceed Extended WPF Toolkit's XAML namespace mapping (compile only).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
