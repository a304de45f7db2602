using Xunit;

// The tools and the job server keep process-wide state (the JF_Unity container with CLAGlobal, environment variables,
// the working folder): the test classes run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
