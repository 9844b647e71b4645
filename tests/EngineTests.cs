using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineTests
{
    [Fact]
    public void TimerFiresEarlyCallbackThenMainOneOnceAndStops()
    {
        PlayerLoop.Reset();
        var timer = new GameObject("timer").AddComponent<Timer>();
        var early = new List<float>();
        var main = new List<float>();
        timer.StartToTick(t => main.Add(Time.time), 1f, t => early.Add(Time.time), 0.5f);
        PlayerLoop.Run(2f);
        Assert.InRange(Assert.Single(early), 0.49f, 0.52f);
        Assert.InRange(Assert.Single(main), 0.99f, 1.02f);
        Assert.False(timer.IsStart);
    }
}
