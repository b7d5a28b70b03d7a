// The program keeps its state in GlobalClass's static fields, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
