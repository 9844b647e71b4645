/*
 * Drives game components through the simulated player loop and checks when things happen. A
 * timer's early and main callbacks each fire once, at their own times. The random idle fires once
 * after its interval of game time. During scene switching, a second GotoScene is dropped while a
 * load is running, and loading clears the old objects.
 */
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
        // The main callback is due at 1 s and the early one at 0.5 s; each records Time.time, so
        // the ranges below check the frame on which it fired.
        timer.StartToTick(t => main.Add(Time.time), 1f, t => early.Add(Time.time), 0.5f);
        PlayerLoop.Run(2f);
        Assert.InRange(Assert.Single(early), 0.49f, 0.52f);
        Assert.InRange(Assert.Single(main), 0.99f, 1.02f);
        // The two-second run goes past the main callback, so Assert.Single above also shows the
        // timer did not repeat.
        Assert.False(timer.IsStart);
    }

    [Fact]
    public void RandomIdleFiresOnceItsIntervalOfGameTimeHasPassed()
    {
        PlayerLoop.Reset();
        var idle = new GameObject("idle").AddComponent<RandomIdleController>();
        var fired = new List<float>();
        idle.OnTrigger = () => fired.Add(Time.time);
        idle.isEnable = true;
        PlayerLoop.Run(12f);
        // Twelve seconds hold one ten-second interval but not two, so exactly one firing near 10 s
        // is expected.
        Assert.InRange(Assert.Single(fired), 9.99f, 10.05f);
    }

    [Fact]
    public void GotoSceneDropsSecondRequestAndLoadKeepsOnlyDontDestroyOnLoadRoots()
    {
        PlayerLoop.Reset();
        var scenes = PlayerLoop.Scenes;
        // The two target scenes map to null; the real table, kept in scenes, is put back on the
        // last line.
        PlayerLoop.Scenes = new Dictionary<string, System.Type>
        {
            { "LoadingScene", typeof(LoadingScene) }, { "LoadingBlankScene", typeof(LoadingBlankScene) }, { "First", null }, { "Second", null }
        };
        // IsLoading is static and could be left set by another test, which would hold up GotoScene
        // here.
        LoadingScene.IsLoading = false;
        var old = new GameObject("old");

        LoadingScene.GotoScene("First");
        LoadingScene.GotoScene("Second");
        GameObject loading = null;
        // Frames are stepped until the old object is destroyed, at most 600. The loading scene's
        // root is caught while it exists, because it is gone by the end.
        for (int i = 0; i < 600 && old != null; i++)
        {
            PlayerLoop.Frame();
            if (loading == null) loading = GameObject.Find("LoadingScene");
        }
        Assert.True(old == null);
        Assert.True(loading != null);
        // Five more seconds let the load finish, so the loading root is destroyed and only the
        // First root remains.
        PlayerLoop.Run(5f);

        Assert.False(LoadingScene.IsLoading);
        Assert.True(loading == null);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.parent == null && t.name == "First");
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "Second" || t.name == "LoadingBlankScene");
        PlayerLoop.Scenes = scenes;
    }
}
