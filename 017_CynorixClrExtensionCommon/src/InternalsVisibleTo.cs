using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Cynorix.ClrExtension.Common.Surrogate")]
[assembly: InternalsVisibleTo("Cynorix.ClrExtension.Tests")]
