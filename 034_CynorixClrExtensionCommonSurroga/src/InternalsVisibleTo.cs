using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Cynorix.ClrExtension.Tests")]
