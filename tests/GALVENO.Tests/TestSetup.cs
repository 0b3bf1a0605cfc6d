using Xunit;

// The program's state is one SimEnv per process: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
