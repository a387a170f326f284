// On a first run Mono can fail when two test classes load the DTM types or read the configuration at the same time
// (BadImageFormatException "Method has zero rva", InvalidOperationException from ConfigurationSectionGroup):
// the classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
