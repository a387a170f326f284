// The sources were written inside the FDT root namespace (Fdt.*); their FDT types (ProgressCallback,
// ProgressInfo, FdtList, ...) are in namespace Fdt, so it is imported for the whole assembly.
global using Fdt;
