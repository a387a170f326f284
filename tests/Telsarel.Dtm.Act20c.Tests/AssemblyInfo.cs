// Mono can fail to set up a DTM type that two test classes load at the same time (TypeLoadException "VTable setup"):
// the classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
