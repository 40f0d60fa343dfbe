/*
 * Drives the example scene through Engine.Run with xUnit and checks the runner's position, the
 * camera, the track of platforms, waves, hit points and the lines the scripts print, which are
 * caught by pointing Console at a StringWriter. The constructor reloads the scene for each test,
 * and the helpers turn a colour into its drum key, find the platform at the origin and count
 * printed lines. Shoot holds S for 30 frames, then presses Space.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.KeyCode;

// The stand-in's scene is global: the tests stay in one class.
public class GameTests {
    /// <summary>
    /// Kept in step with names and with the keys U I O P, so a colour's index picks both its name
    /// and its drum; white has no drum.
    /// </summary>
    static Color[] colors = { Color.red, Color.green, Color.blue, Color.yellow };
    static string[] names = "red green blue yellow".Split();
    StringWriter output = new();
    /// <summary>
    /// xUnit makes a new instance per test, so each starts from a fresh scene and an empty output;
    /// the output is not cleared when the game reloads its own scene, so Said also counts lines
    /// from before a reload.
    /// </summary>
    public GameTests() { Console.SetOut(output); Engine.Load(Game.Layout); }

    static void Run(int frames, params KeyCode[] keys) => Engine.Run(frames, keys);
    static Vector3 Runner => Game.runner.transform.position;
    static int RunnerHp => Game.runner.GetComponent<playerScript>().hp;
    static int DrummerHp => Game.drummer.GetComponent<drummerScript>().hp;
    static waveScript[] Waves => Game.All<waveScript>();
    static platformScript[] Platforms => Game.All<platformScript>();
    /// <summary>
    /// The platform at the origin is the middle one of the first row, under the runner's starting x
    /// and z.
    /// </summary>
    static Color Under => Platforms.First(p => p.transform.position == default).color;
    static KeyCode Drum(Color c) => new[] { U, I, O, P }[Array.IndexOf(colors, c)];
    static KeyCode OtherDrum => Drum(colors.First(c => c != Under));
    int Said(string line) => output.ToString().Split('\n').Count(l => l.Trim() == line);
    /// <summary>
    /// Space is pressed only on the first frame of a Run, so Run(1, S, Space) gives exactly one
    /// key-down.
    /// </summary>
    static void Shoot() { Run(30, S); Run(1, S, Space); }

    [Fact]
    public void RunnerLandsMovesAndEasesAcrossLanes() {
        var gravity = Physics.gravity.y.ToString();
        Run(30, S);
        Assert.Equal((1, Vector3.down * 20, new Vector3(0, 1, 0)), (Said(gravity), Physics.gravity, Runner));
        Run(1, W); Run(1, S, A);
        Assert.Equal(new Vector3(-2.5f, 1, .2f), Runner);
        Run(1, S, D); Run(1, S);
        Assert.Equal(new Vector3(.625f, 1, .2f), Runner);
    }

    [Fact]
    public void RunnerFallenOffIsPutBackOnTrack() {
        Game.runner.transform.position = new Vector3(0, 1, -20);
        Run(70, S);
        Assert.Equal(new Vector3(0, 1, .1f), Runner);
    }

    [Fact]
    public void CameraFollowsOnlyZ() {
        Run(40);
        Assert.Equal(new Vector3(0, 5, Runner.z - 10), Game.camera.transform.position);
    }

    [Fact]
    public void TrackOfKnownColoursNeverWhiteGrowsAtRow10Only() {
        Run(1);
        // Row i/3 and lane i%3: for i = 4 the platform sits at x = 1*5-5 = 0, z = 1*3.5 = 3.5; 60
        // platforms make 20 rows.
        Assert.Equal(Enumerable.Range(0, 60).Select(i => new Vector3(i % 3 * 5 - 5, 0, i / 3 * 3.5f)), Platforms.Select(p => p.transform.position));
        Assert.All(Platforms, p => Assert.StartsWith(names[Array.IndexOf(colors, p.color)], p.gameObject.name));
        Assert.Equal(3, Said("ccc"));
        Run(320);
        Assert.Equal(60, Platforms.Length);
        Run(20);
        Assert.Equal(120, Platforms.Length);
    }

    [Fact]
    public void RunnerShootsThePlatformsColourOncePerPress() {
        Shoot();
        Assert.Equal((1, Under, Runner), (Said("shoot"), Waves.Single().color, Waves.Single().transform.position));
        Run(10, S, Space); Run(1, S);
        Game.runner.transform.position = new Vector3(0, 9, 0); Run(1, Space);
        Assert.Equal(2, Waves.Length);
    }

    [Fact]
    public void DrummerDrumsWavesOfTheirMaterialAndTheStageShowsTheColour() {
        string Stage() => Game.stage.GetComponent<SpriteRenderer>().sprite.name;
        for (int i = 0; i < 4; i++) {
            Run(1, Drum(colors[i]));
            Assert.Equal((colors[i], "DrummerWave", Game.drummer.transform.position, names[i], names[i]), (Waves[i].color,
                Waves[i].gameObject.tag, Waves[i].transform.position, Waves[i].GetComponent<MeshRenderer>().material.name, Stage()));
        }
        Run(40);
        Assert.Equal("yellow", Stage());
        Run(8);
        Assert.Equal("white", Stage());
    }

    [Fact]
    public void WavesGrowAndGo() {
        Shoot(); Run(2, S);
        Assert.Equal(1.1f, Waves.Single().transform.localScale.x, 4);
        Run(270, S);
        Assert.Single(Waves);
        Run(10, S);
        Assert.Empty(Waves);
    }

    [Fact]
    public void SameColoursClashOthersPass() {
        Shoot(); Run(1, S, OtherDrum); Run(1, S, Drum(Under)); Run(150, S);
        Assert.Equal((1, OtherDrum), (Said("boom!!!!!"), Drum(Waves.Single().color)));
        Run(2, S, OtherDrum);
        Assert.Equal((1, 2), (Said("boom!!!!!"), Waves.Length));
    }

    [Fact]
    public void HitsTakeHpAndZeroLoadsTheSceneAnew() {
        Shoot(); Run(1, S, OtherDrum); Run(220, S);
        Assert.Equal((1, 1, 80, 80), (Said("hit drummer!"), Said("hit player!"), RunnerHp, DrummerHp));
        for (int i = 0; i < 4; i++) { Run(1, S, Space); Run(1, S); }
        Run(220, S);
        // Five hits in all are expected to bring the drummer to zero, reload the scene and so
        // restore both hp values and the first 60 platforms.
        Assert.Equal((5, 100, 100, 60), (Said("hit drummer!"), RunnerHp, DrummerHp, Platforms.Length));
    }

    [Fact]
    public void HpBarsShowBothSides() {
        (Game.runner.GetComponent<playerScript>().hp, Game.drummer.GetComponent<drummerScript>().hp) = (60, 40);
        Run(1);
        Assert.Equal((60f, 40f), (Game.runnerBar.value, Game.drummerBar.value));
    }

    [Fact]
    public void ExpiredWaveNeitherClashesNorHits() {
        Shoot(); Waves.Single().Expire();
        Run(1, S, Drum(Under)); Run(220, S);
        Assert.Equal((0, 0), (Said("boom!!!!!"), Said("hit drummer!")));
    }
}
