using Xunit;

// One game window and one SDL state per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
