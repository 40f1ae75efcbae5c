using Xunit;

// The app's ServiceLocator is one static container, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
