using System.Runtime.CompilerServices;

// The surrogate server hosts client windows itself when app domain isolation is off and uses the
// keyboard site of the hosting code for them.
[assembly: InternalsVisibleTo("Cynorix.ClrExtension.Common.Surrogate")]
[assembly: InternalsVisibleTo("AppDomainExtension.Tests")]
