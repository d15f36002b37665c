using Xunit;

// The tests share the product's registry keys, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
