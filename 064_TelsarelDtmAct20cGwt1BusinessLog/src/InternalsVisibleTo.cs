using System.Runtime.CompilerServices;

// The tests drive the firmware update and the other internal parts the way the device model does.
[assembly: InternalsVisibleTo("Telsarel.Dtm.Act20c.Tests")]
