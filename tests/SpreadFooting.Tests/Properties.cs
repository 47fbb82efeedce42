// SFDocument and ferunData are singletons: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
