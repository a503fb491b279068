using Xunit;

// The tests drive Windows Forms controls; they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
