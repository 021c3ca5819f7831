using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void LevelStartsFromThePipe()
    {
        var events = Play.StartLevel();
        Assert.Contains(EventType.START, events);
        Assert.False(Scenes.Ball.GetComponent<Rigidbody>().isKinematic);
    }
}
