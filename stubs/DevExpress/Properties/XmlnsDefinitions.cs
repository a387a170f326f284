// Stand-in for the DevExpress chart assembly's XAML namespace mapping (compile only).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/charts", "DevExpress.Xpf.Charts")]
