// The Unity host's part, on the stand-in in stubs/UnityEngine: builds the scenes, turns input lines
// into keys, game time and clicks, runs frames and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shared statics: BuildGame fills the game fields, and ShowStatus and the tests read them. Loading
/// the menu leaves them holding the last game's objects.
/// </summary>
public static class Program
{
    // Player's check rays are 0.02 long: a ball of speed 5 steps 0.01 a frame.
    public const float FrameTime = 1 / 500f;

    public static Player player;
    public static Transform steeredBall;
    public static List<IA> enemies;
    public static GameObject end;
    public static Text score, endText;
    static Cenas cenas;
    static HUD hud;

    static void Main(string[] args)
    {
        // args[0] names the map file. Its lines are read once and kept for every later build of
        // the game scene.
        RegisterScenes(File.ReadAllLines(args[0]));
        // Index 0 is the menu as registered below, so the program opens on BuildMenu.
        SceneManager.LoadScene(0);
        ShowStatus();
        // The loop ends at end of input or once Application.Quit was called. Each accepted line
        // prints the status once, and an unknown one prints only the warning.
        for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
            if (Execute(line.Trim())) ShowStatus();
            else Console.WriteLine("unknown: " + line);
    }

    /// <summary>
    /// The lambda captures map, so each load of "2Jogo", including one asked for by a button,
    /// builds the same maze again.
    /// </summary>
    public static void RegisterScenes(string[] map) =>
        SceneManager.scenesInBuild = new (string, Action)[] { ("1Menu", BuildMenu), ("2Jogo", () => BuildGame(map)) };

    // A key, a number of seconds, or the method that a button's click calls.
    public static bool Execute(string command)
    {
        switch (command)
        {
            // A key runs exactly one frame, the only frame in which GetKeyDown reports it. Input
            // keeps the key held afterwards, so GetAxisRaw still reads it during later numbers.
            case "w": case "a": case "s": case "d":
                Input.Press(command);
                Engine.Frame(FrameTime);
                break;
            // These act on the Cenas of whichever scene was built last.
            case "ChamaCenaMenu": cenas.ChamaCenaMenu(); break;
            case "ChamaCenaDoJogo3D": cenas.ChamaCenaDoJogo3D(); break;
            case "Sair": cenas.Sair(); break;
            // In the menu hud is null, so "recomecar" falls to default, fails to parse and is
            // reported as unknown.
            case "recomecar" when hud != null: hud.recomecar(); break;
            default:
                // Invariant culture makes "0.5" parse with its dot whatever the machine's locale;
                // any other text is an unknown command.
                if (!float.TryParse(command, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return false;
                // A value under 0.001, zero or a negative value runs no frame but still counts as
                // done and prints the status.
                for (int frame = (int)MathF.Round(seconds / FrameTime); frame > 0; frame--) Engine.Frame(FrameTime);
                break;
        }
        return true;
    }

    static void ShowStatus()
    {
        string status = SceneManager.activeScene;
        if (status == "2Jogo")
        {
            status += $" | score {score.text} | ball {player.transform.position}";
            if (steeredBall != null) status += $" | ball M {steeredBall.position}";
            // The material name shows which of the two materials, corBom or corDoente, is on the
            // enemy's renderer.
            foreach (var enemy in enemies)
                status += $" | enemy {enemy.transform.position} {enemy.GetComponent<MeshRenderer>().material.name}";
            if (end.activeSelf) status += " | " + endText.text;
        }
        Console.WriteLine(status);
    }

    static void BuildMenu()
    {
        // The menu gets only a Cenas; hud is cleared so the restart command is refused there.
        cenas = new GameObject("Menu").AddComponent<Cenas>();
        hud = null;
    }

    // A text maze, one character a cell of 1 unit, as README tells.
    public static void BuildGame(string[] map)
    {
        // Pickups are parented under this object below, so the Coletaveis component's transform
        // holds all of them as children.
        var pickups = new GameObject("Coletaveis");
        var coletaveis = pickups.AddComponent<Coletaveis>();
        end = new GameObject("fim");
        endText = end.AddComponent<Text>();
        // Hidden at the start; ShowStatus prints endText only once a script has activated it.
        end.SetActive(false);
        score = new GameObject("pontos").AddComponent<Text>();
        // Five digits: the tests expect texts such as "00010" and "00200".
        score.text = "00000";
        coletaveis.fim = end.transform;
        coletaveis.texto = endText;
        var hudObject = new GameObject("HUD");
        hud = hudObject.AddComponent<HUD>();
        cenas = hudObject.AddComponent<Cenas>();
        var corBom = new Material { name = "corBom" };
        var corDoente = new Material { name = "corDoente" };
        // Teleports and their destinations are kept by letter and joined only after the whole
        // scan, since a destination may lie later in the map.
        var places = new Dictionary<char, Transform>();
        var teleports = new Dictionary<char, Teleport>();
        // Cleared so that a map without 'M' doesn't show the ball of an earlier build.
        steeredBall = null;
        enemies = new List<IA>();

        for (int row = 0; row < map.Length; row++)
            for (int column = 0; column < map[row].Length; column++)
            {
                char cell = map[row][column];
                // Columns go along +x and rows along -z. For example, map[1][3] sits at (3, 0,
                // -1), one row below the top row.
                var at = new Vector3(column, 0, -row);
                if (cell == '#') Solid("parede", at, 1);
                else if (cell is '.' or 'o')
                {
                    // A pickup is a 0.2 trigger box, so a ball touching it gets OnTriggerEnter
                    // rather than a collision.
                    var pickup = Solid(cell == 'o' ? "bonus" : "ponto", at, 0.2f);
                    pickup.GetComponent<Collider>().isTrigger = true;
                    if (cell == 'o') pickup.tag = "Bonus";
                    pickup.transform.parent = pickups.transform;
                }
                else if (cell == 'P')
                {
                    var ball = Solid("bola", at, 1);
                    ball.tag = "Player";
                    // The Rigidbody lets the stub engine report this ball's contacts; it skips
                    // pairs of boxes where neither has one.
                    ball.AddComponent<Rigidbody>();
                    player = ball.AddComponent<Player>();
                    // Inside the ball's box, 0.01 short of a wall beside it.
                    player.pontosCheck = new Transform[4];
                    // i = 0 to 3 give the corners (-0.49, -0.49), (-0.49, 0.49), (0.49, -0.49) and
                    // (0.49, 0.49). Each origin lies inside the ball's own box, which
                    // Physics.Raycast skips, and parenting makes the points follow the ball.
                    for (int i = 0; i < 4; i++)
                    {
                        var corner = new Vector3(i < 2 ? -0.49f : 0.49f, 0, i % 2 == 0 ? -0.49f : 0.49f);
                        player.pontosCheck[i] = Place("pontoCheck", at + corner).transform;
                        player.pontosCheck[i].parent = ball.transform;
                    }
                    player.pontos = score;
                    player.fim = end.transform;
                    player.texto = endText;
                    player.bonus = new GameObject("bonus").AddComponent<AudioSource>();
                    player.pontoSom = new GameObject("pontoSom").AddComponent<AudioSource>();
                }
                else if (cell == 'M')
                {
                    // A second ball moved by MovimentoPlayer. With several 'M' cells only the last
                    // is kept in steeredBall, just as the last 'P' is kept in player.
                    var ball = Solid("bola M", at, 1);
                    ball.AddComponent<Rigidbody>();
                    ball.AddComponent<MovimentoPlayer>().moveSpeed = 5;
                    steeredBall = ball.transform;
                }
                else if (cell == 'G')
                {
                    // The enemy has no Collider, so no ray or box contact ever meets it. Turning
                    // -90 about x carries its up (0, 1, 0) to (0, 0, -1), so it first faces the
                    // next row down.
                    var enemy = Place("inimigo", at);
                    // IA walks along its up and turns about its own z: up must lie along the floor.
                    enemy.transform.Rotate(-90, 0, 0);
                    enemy.AddComponent<MeshRenderer>().material = corBom;
                    var ia = enemy.AddComponent<IA>();
                    ia.corBom = corBom;
                    ia.corDoente = corDoente;
                    ia.fim = end.transform;
                    ia.texto = endText;
                    ia.home = Place("home", at).transform;
                    // Enemies are listed in map reading order, top row first and left to right;
                    // the tests' indexes rely on this.
                    enemies.Add(ia);
                }
                // Small enough that the ball's check rays pass beside it.
                else if (char.IsUpper(cell)) teleports[cell] = Solid("teleport", at, 0.5f).AddComponent<Teleport>();
                else if (char.IsLower(cell)) places[cell] = Place("destino", at).transform;
            }

        // Each teleport goes to the cell of its own letter in lowercase, 'A' to 'a'. A letter with
        // no such cell throws KeyNotFoundException here, and a later cell with the same letter
        // replaces an earlier one.
        foreach (var (letter, teleport) in teleports) teleport.destino = places[char.ToLower(letter)];
        // This needs a 'P' in the map to have set player.
        player.inimigos = enemies.Select(enemy => enemy.transform).ToArray();
    }

    static GameObject Place(string name, Vector3 at)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = at;
        return gameObject;
    }

    /// <summary>
    /// Adds a cube box of side size centred on the point; for example, a wall at x 4 with size 1
    /// spans x 3.5 to 4.5.
    /// </summary>
    static GameObject Solid(string name, Vector3 at, float size)
    {
        var gameObject = Place(name, at);
        gameObject.AddComponent<Collider>().size = new Vector3(size, size, size);
        return gameObject;
    }
}
