using Xunit;

// The program keeps its state in statics (Global, Config, the working directory): the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
