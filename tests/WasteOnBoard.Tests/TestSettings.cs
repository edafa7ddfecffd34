// The app's screens share the app delegate, the main loop and the user defaults: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
