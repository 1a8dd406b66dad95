using Xunit;

// The Smartpoint host keeps its plug-ins in process-wide lists, and Mono's first web request in a
// process fails when another starts at the same moment: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
