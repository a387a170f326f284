using System.Runtime.CompilerServices;

// The tests reach the internal CBX adapter classes.
[assembly: InternalsVisibleTo("Telsarel.Dtm.Common.Tests")]
