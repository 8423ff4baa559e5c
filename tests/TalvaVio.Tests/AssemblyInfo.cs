using Xunit;

// The app runs on one stand-in phone per process (Device.PlatformServices is static).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
