// Mono's WinForms (one X11 driver a process) does not bear the UI threads of several test classes at once:
// the classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
