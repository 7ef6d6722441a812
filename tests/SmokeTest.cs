using UnityEngine;
using Xunit;

public class SmokeTest : GameTest
{
    [Fact]
    public void EngineRuns()
    {
        UnityHost.Build(() => Make<KeepMe>("A").renameTo = "B");
        UnityHost.Step();
        Assert.NotNull(GameObject.Find("B"));
    }
}
