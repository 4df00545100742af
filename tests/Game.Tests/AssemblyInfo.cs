// The Unity stand-in's player loop and the game's managers are static: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
