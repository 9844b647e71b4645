// The game's scenes, by the name the code opens them with, and the script that each scene's root
// object holds. The start and the tests fill the engine's scene table from here.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SceneTable
{
    public static readonly Dictionary<string, Type> Scenes = new Dictionary<string, Type>
    {
        { "LoadingScene", typeof(LoadingScene) },
        { "LoadingBlankScene", typeof(LoadingBlankScene) },
        { "P021", typeof(P021Scenes) },
        { "Main", typeof(P000Scenes) },
        // P001Scenes says that the selection page's start and end use two near-alike scenes.
        { "P001", typeof(P001Scenes) },
        { "Select", typeof(P001Scenes) },
        { "P001_01", typeof(P001_1Scene) },
        { "P001_02", typeof(P001_2Scene) },
        { "P001_03", typeof(P001_3Scene) },
        { "P001_04", typeof(P001_4Scene) },
        { "P002", typeof(P002Scenes) },
        { "P003", typeof(P003Scenes) },
        { "P004", typeof(P004Scenes) },
        { "P005", typeof(P005Scenes) },
        { "P006", typeof(P006Scenes) },
        { "P007", typeof(P007Scenes) },
        { "P008", typeof(P008Scenes) },
        { "P009", typeof(P009Scenes) },
        { "P014", typeof(P014Scenes) },
        { "P022", typeof(P022Scenes) },
        { "P025", typeof(TitleCgScenes) },
    };

    /// <summary>Fills the engine's scene table.</summary>
    public static void Fill()
    {
        foreach (var scene in Scenes)
            PlayerLoop.Scenes[scene.Key] = scene.Value;
    }

    /// <summary>
    /// What the boot scene does: the launch image, then the first scene through the loading
    /// scene, and the launch image hidden once that scene is in. Returns false when the scene
    /// did not open within the given game time.
    /// </summary>
    public static bool Boot(string scene, float timeout = 30f)
    {
        Fill();
        TORVILOR.LoadSplash.Show();
        LoadingScene.GotoScene(scene);
        float end = Time.time + timeout;
        while (Time.time < end && (LoadingScene.IsLoading || PlayerLoop.LoadedScene != scene))
            PlayerLoop.Frame();
        TORVILOR.LoadSplash.Hide();
        return PlayerLoop.LoadedScene == scene;
    }
}
