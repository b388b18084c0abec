// The tests share one database: run them one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
