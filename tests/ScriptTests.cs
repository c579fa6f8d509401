/*
 * Runs single components in throwaway scenes. Run registers a build callback as scene "test" and
 * starts it, and Host.Frames then advances the engine before each assert. Locals assigned in the
 * build lambda are filled in when Host.Start builds the scene, so they are read only after Run
 * returns. The assembly attribute turns off xUnit's parallel runs, because these tests and
 * GameTests swap the process-wide console and share engine scene state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scripts that no scene of the game holds, each in a scene of its own, run by the engine stand-in's frames.
public class ScriptTests
{
    static void Run(Action build)
    {
        // The scene must be registered before Start can load it by name.
        Host.Scene("test", build);
        Host.Start("test");
    }

    [Fact]
    public void ViewportCameraTakesItsRectAndSizeFromItsCorners()
    {
        // The corners are (-7.5, 5) and the origin, which gives the top-left quarter of the
        // screen, and the size is fullSize 2 × 0.5 height share = 1. Without a bottomRight the
        // camera gets the full rect and size 5.
        UIViewport framed = null, open = null;
        Run(() =>
        {
            var main = new GameObject("Main Camera") { tag = "MainCamera" };
            main.AddComponent<Camera>();
            var topLeft = new GameObject("TopLeft").transform;
            topLeft.position = new Vector3(-7.5f, 5, 0);
            framed = new GameObject("Viewport").AddComponent<UIViewport>();
            framed.gameObject.AddComponent<Camera>();
            framed.topLeft = topLeft;
            framed.bottomRight = new GameObject("BottomRight").transform;
            framed.fullSize = 2;
            open = new GameObject("Open").AddComponent<UIViewport>();
            open.gameObject.AddComponent<Camera>();
            open.topLeft = topLeft;
        });
        Host.Frames(1);

        Assert.Equal(new Rect(0, 0.5f, 0.5f, 0.5f), framed.camera.rect);
        Assert.Equal(1f, framed.camera.orthographicSize);
        Assert.Equal(new Rect(0, 0, 1, 1), open.camera.rect);
        Assert.Equal(5f, open.camera.orthographicSize);
    }

    [Fact]
    public void DelegateDemoLogsOnceOnStart()
    {
        var log = new StringWriter();
        var standardOutput = Console.Out;
        // The console is restored in finally so a failing Run can't leave later tests writing into
        // this log.
        Console.SetOut(log);
        try
        {
            Run(() => new GameObject().AddComponent<DelegateAndCallback>());
            // Three frames show the line is written once, not once per frame.
            Host.Frames(3);
        }
        finally { Console.SetOut(standardOutput); }

        Assert.Equal("OtherMethod: THE WORLD IS AWESOME!" + Environment.NewLine, log.ToString());
    }

    [Fact]
    public void DropAnimationLoopsSwapsAndStops()
    {
        // At 10 FPS the two textures alternate, and 33 frames record only the changes, giving a,
        // b, a, b.
        Texture a = new Texture { name = "a" }, b = new Texture { name = "b" }, x = new Texture { name = "x" }, y = new Texture { name = "y" };
        AnimationDrop drop = null;
        Run(() =>
        {
            drop = new GameObject().AddComponent<AnimationDrop>();
            drop.gameObject.AddComponent<MeshRenderer>();
            drop.FPS = 10;
            drop.frames = new[] { a, b };
        });
        var shown = new List<string>();
        for (int i = 0; i < 33; i++)
        {
            Host.Frames(1);
            string name = drop.renderer.material.mainTexture.name;
            if (shown.Count == 0 || shown[shown.Count - 1] != name) shown.Add(name);
        }
        Assert.Equal(new[] { "a", "b", "a", "b" }, shown);

        // ChangeAnimation shows the first new texture at once and reaches the second within six
        // frames; stop then holds it for 30 frames.
        drop.ChangeAnimation(new[] { x, y });
        Assert.Same(x, drop.renderer.material.mainTexture);
        Host.Frames(6);
        Assert.Same(y, drop.renderer.material.mainTexture);

        drop.stop = true;
        Host.Frames(30);
        Assert.Same(y, drop.renderer.material.mainTexture);
    }

    [Fact]
    public void SoundManagerPausesReplaysLongClipsAndSetsVolume()
    {
        // The music clip is 30 s long and the effect 1 s. PlayAllSound restarts the long one only,
        // so the effect stays stopped. Volume and mute are set independently.
        AudioSource music = null, effect = null;
        Run(() =>
        {
            music = new GameObject().AddComponent<AudioSource>();
            music.clip = new AudioClip { length = 30 };
            effect = new GameObject().AddComponent<AudioSource>();
            effect.clip = new AudioClip { length = 1 };
        });
        SoundManager.PlaySound(music);
        SoundManager.PlaySound(effect);
        Assert.True(music.isPlaying && effect.isPlaying);

        SoundManager.PauseAllSound();
        Assert.False(music.isPlaying || effect.isPlaying);

        SoundManager.PlayAllSound();
        Assert.True(music.isPlaying);
        Assert.False(effect.isPlaying);

        SoundManager.VolumeChange(effect, 0.25f);
        SoundManager.VolumeMute(effect, true);
        Assert.Equal(0.25f, effect.volume);
        Assert.True(effect.mute);
    }
}
