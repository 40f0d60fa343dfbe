// The start: does the engine's part that the game's scene would. It lays the scene out in code, as the Inspector
// would have set it, then reads lines "FRAMES KEY..." and plays those frames with the keys held.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Builds the scene once through Engine.Load with Game.Layout, then treats each input line as a
// command: a frame count, then keys that Engine.Run holds for those frames, after which
// Game.Status prints one summary line. Game keeps the main objects and bars in static fields so
// Status and the tests can reach them; a malformed line only prints the usage text.
Engine.Load(Game.Layout);
for (string line; (line = Console.ReadLine()) != null;) {
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Each later word becomes a KeyCode or null; TryParse ignores case and accepts numbers too, so
    // IsDefined rejects a word like "9" that names no key. "60 s Space" gives [S, Space].
    var keys = words.Skip(1).Select(w => Enum.TryParse(w, true, out KeyCode k) && Enum.IsDefined(k) ? k : (KeyCode?)null).ToArray();
    // Length is tested first so words[0] is never read on an empty line; a count below 1 or any
    // unknown key rejects the whole line.
    if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 1 || keys.Contains(null))
        Console.WriteLine("form: FRAMES KEY... with keys W S A D Space U I O P, e.g. 60 S Space");
    else {
        Engine.Run(frames, keys.Select(k => k.Value).ToArray());
        Console.WriteLine(Game.Status());
    }
}

public static class Game {
    public static GameObject runner, camera, stage, drummer;
    public static Slider runnerBar, drummerBar;

    public static void Layout() {
        string[] colors = { "white", "red", "green", "blue", "yellow" };
        // A prefab, so it stays out of Engine.objects and is neither updated nor counted by
        // Status; only its Instantiate clones join the scene.
        var wave = new GameObject("Wave", true) { tag = "Wave" };
        wave.AddComponent<waveScript>().waveMats = colors.Select(c => new Material { name = c }).ToArray();
        wave.AddComponent<MeshRenderer>();
        wave.AddComponent<SphereCollider>().isTrigger = true;
        // Also prefabs, one per colour; a scale of 4 by 1 by 3.5 is the box the stub's contact
        // test gives each clone.
        var platforms = colors.Select(c => {
            var p = new GameObject(c + " platform", true);
            p.transform.localScale = new Vector3(4, 1, 3.5f);
            p.AddComponent<platformScript>().wave = wave;
            p.AddComponent<Collider>();
            return p;
        }).ToArray();
        var spawner = new GameObject("Platform Spawner");
        var control = new GameObject("Game Controller") { tag = "GameController" }.AddComponent<logic>();
        control.platformSpawner = spawner;
        control.platforms = platforms;

        runner = new GameObject("Player") { tag = "Player" };
        runner.transform.position = new Vector3(0, 2, 0);
        runner.AddComponent<playerScript>();
        runner.AddComponent<Collider>();
        runner.AddComponent<Rigidbody>();
        camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 5, -10);
        camera.AddComponent<camCtrl>().player = runner.transform;

        var sprites = colors.Select(c => new Sprite { name = c }).ToArray();
        stage = new GameObject("Stage");
        stage.AddComponent<SpriteRenderer>().sprite = sprites[0];
        drummer = new GameObject("Drummer");
        drummer.transform.position = new Vector3(0, 1, 6);
        var drums = drummer.AddComponent<drummerScript>();
        drums.stage = stage;
        drums.sprites = sprites;
        drums.wave = wave;
        drummer.AddComponent<Collider>();
        runnerBar = Bar(runner);
        drummerBar = Bar(drummer);
    }

    static Slider Bar(GameObject character) {
        var bar = new GameObject("HP Bar");
        bar.AddComponent<hpCtrl>().character = character;
        return bar.AddComponent<Slider>();
    }

    public static T[] All<T>() => Engine.objects.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();

    public static string Status() {
        var p = runner.transform.position;
        return $"frame {Engine.frame}: runner ({p.x:0.00}, {p.y:0.00}, {p.z:0.00}) camera z {camera.transform.position.z:0.00}"
            + $" hp {runnerBar.value}/{drummerBar.value} stage {stage.GetComponent<SpriteRenderer>().sprite.name}"
            + $" waves {All<waveScript>().Length} platforms {All<platformScript>().Length}";
    }
}
