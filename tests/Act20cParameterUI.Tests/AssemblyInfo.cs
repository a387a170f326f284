// WinForms and fontconfig under Mono are not safe across parallel test threads.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
