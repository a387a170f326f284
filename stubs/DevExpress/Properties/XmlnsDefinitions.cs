// Stand-in for the DevExpress chart and gauge assemblies' XAML namespace mappings (compile only).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/charts", "DevExpress.Xpf.Charts")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/gauges", "DevExpress.Xpf.Gauges")]
