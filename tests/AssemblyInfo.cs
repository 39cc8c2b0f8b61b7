// The stand-in engine, AssetInfo and TimerManager hold global state: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
