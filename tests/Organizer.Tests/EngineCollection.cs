using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The engine stand-in is one static world: its tests run one at a time.</summary>
[CollectionDefinition("engine")]
public class EngineCollection {
}
