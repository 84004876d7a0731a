/*
 * Plays small text mazes through Program's scene builder and command runner, then checks the score
 * text, positions, enemy materials and end screen. Each test registers its own map, loads "2Jogo"
 * directly and feeds the commands a console user would type. A key runs one frame and a number
 * runs that many seconds of 0.002 s frames.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep their state in the engine's statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Builds "2Jogo" from the map as the program does, then runs the commands typed on its input.
    static void Play(string[] map, params string[] commands)
    {
        Program.RegisterScenes(map);
        SceneManager.LoadScene("2Jogo");
        // Execute returns false only for an unknown command, so a mistyped command fails the test
        // instead of being skipped.
        foreach (string command in commands) Assert.True(Program.Execute(command));
    }

    static void AssertNear(float x, float z, Vector3 position)
    {
        // Tolerance is 0.05 either way on x and z; y is not checked.
        Assert.InRange(position.x, x - 0.05f, x + 0.05f);
        Assert.InRange(position.z, z - 0.05f, z + 0.05f);
    }

    /// <summary>
    /// The index follows map reading order, as BuildGame adds enemies.
    /// </summary>
    static string Color(int enemy) => Program.enemies[enemy].GetComponent<MeshRenderer>().material.name;

    [Fact]
    public void KeyMovesBallUntilWall()
    {
        // The wall at x 4 spans 3.5 to 4.5, so the ball's box from x 2.5 to 3.5 stops against it
        // at x 3.
        Play(new[] { "#P  #." }, "d", "1");
        AssertNear(3, 0, Program.player.transform.position);
    }

    [Fact]
    public void KeyPressedEarlyTurnsIntoSideCorridorWhenReached()
    {
        // "s" comes before the gap at column 2 of the second row is reached. The ball turns down
        // there and stops at (2, -1) above the bottom wall.
        Play(new[] { "#P  #.", "## ##", "#####" }, "d", "s", "1");
        AssertNear(2, -1, Program.player.transform.position);
    }

    [Fact]
    public void PointAddsTen()
    {
        // The "." behind the wall stays untaken, so the game doesn't end, unlike in the next test.
        Play(new[] { "#P.#." }, "d", "1");
        Assert.Equal("00010", Program.score.text);
    }

    [Fact]
    public void TakingLastPickupWins()
    {
        Play(new[] { "#P.#" }, "d", "1");
        Assert.True(Program.end.activeSelf);
        Assert.Equal("Vitória!", Program.endText.text);
    }

    [Fact]
    public void BonusAddsFiftyAndMakesEveryEnemySick()
    {
        // Two enemies, in the second row at x 1 and x 3.
        Play(new[] { "#Po#.", " G G" }, "d", "0.5");
        Assert.Equal("00050", Program.score.text);
        Assert.Equal("corDoente", Color(0));
        Assert.Equal("corDoente", Color(1));
    }

    [Fact]
    public void SickEnemyHealsAfterTenSeconds()
    {
        Play(new[] { "#Po#.", " G" }, "d", "9.5");
        Assert.Equal("corDoente", Color(0));
        Program.Execute("1");
        Assert.Equal("corBom", Color(0));
    }

    [Fact]
    public void SecondBonusDoesNotExtendSickness()
    {
        // The bonuses are taken 1 s apart; the sickness ends 10 s after the first.
        Play(new[] { "#Po    o#.", " G" }, "d", "10.5");
        Assert.Equal("00100", Program.score.text);
        Assert.Equal("corBom", Color(0));
    }

    [Fact]
    public void SickEnemyMetAddsHundredFiftyAndGoesHomeHealthy()
    {
        Play(new[] { "  G", "", "", "#Po#." }, "d", "0.45");
        Assert.Equal("00200", Program.score.text);
        Assert.True(Program.enemies[0].estadoAtual);
        Assert.Equal("corBom", Color(0));
        // Home is at z 0; the ball was met at z -2.
        Assert.InRange(Program.enemies[0].transform.position.z, -0.5f, 0.5f);
    }

    [Fact]
    public void HealthyEnemyMetEndsGame()
    {
        Play(new[] { "G", "", "", "P ." }, "0.5");
        Assert.True(Program.end.activeSelf);
        Assert.Equal("Game Over!", Program.endText.text);
        Assert.Equal(0, Time.timeScale);
        // In a dead end whose way out is the ball, the enemy's turns all meet something.
        Assert.True(Task.Run(() => Play(new[] { " P.", "#G#", " # " }, "0.1")).Wait(5000));
        Assert.Equal("Game Over!", Program.endText.text);
    }

    [Fact]
    public void EnemyFacingWallTurnsAndWalksOn()
    {
        // Walls on three sides: the only way on is back up.
        Play(new[] { "P .", "", "#G#", " # " }, "0.5");
        AssertNear(1, 0.48f, Program.enemies[0].transform.position);
    }

    [Fact]
    public void TeleportMovesBallToDestino()
    {
        // Teleport 'A' at (2, 0) sends the ball to 'a' at (3, -1), where the wall at x 4 stops it.
        Play(new[] { "P A .", "   a#" }, "d", "1");
        AssertNear(3, -1, Program.player.transform.position);
    }

    [Fact]
    public void SteeredBallMovesWhileKeyHeld()
    {
        // 0.2 s at moveSpeed 5 gives the 1 unit checked from the start at x 0.
        Play(new[] { "P  .", "M" }, "d", "0.2");
        AssertNear(1, -1, Program.steeredBall.position);
    }

    [Fact]
    public void ButtonsLoadScenes()
    {
        Program.RegisterScenes(new[] { "P." });
        SceneManager.LoadScene(0);
        Program.Execute("ChamaCenaDoJogo3D");
        Assert.Equal("2Jogo", SceneManager.activeScene);
        // Set to 0 here to check that the restart puts it back to 1.
        Time.timeScale = 0;
        Program.Execute("recomecar");
        Assert.Equal("1Menu", SceneManager.activeScene);
        Assert.Equal(1, Time.timeScale);
        Program.Execute("ChamaCenaDoJogo3D");
        Program.Execute("ChamaCenaMenu");
        Assert.Equal("1Menu", SceneManager.activeScene);
    }

    [Fact]
    public void SairAsksToQuit()
    {
        Program.RegisterScenes(new[] { "P." });
        SceneManager.LoadScene(0);
        Program.Execute("Sair");
        Assert.True(Application.quitRequested);
    }
}
