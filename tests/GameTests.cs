/*
 * Each test drives the game through Example's command lines and reads objects back by name. xUnit
 * builds a new class instance for each test, so the constructor reloads the menu scene and clicks
 * StartButton before every test. The first test expects that click to leave a GameManager on the
 * object named game. Static values outside the scene, such as Application.isQuitting and the scene
 * clock, carry over between tests.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Example;

public class GameTests
{
    /// <summary>
    /// First throws when no object has the name, inactive ones included.
    /// </summary>
    static T Get<T>(string name) => SceneManager.objects.First(g => g.name == name).GetComponent<T>();
    static Vector2 At(string name) => Get<Transform>(name).position;
    /// <summary>
    /// This gives one digit for each name in order, 1 if that object is active: "1000" means only
    /// the first is shown.
    /// </summary>
    static string Shown(params string[] names) => string.Concat(names.Select(n => Get<Transform>(n).gameObject.activeSelf ? 1 : 0));
    /// <summary>
    /// The result is null when no active object carries the Ball tag, because the inactive prefab
    /// is skipped.
    /// </summary>
    static Rigidbody2D Ball() => GameObject.FindGameObjectWithTag("Ball")?.GetComponent<Rigidbody2D>();

    public GameTests()
    {
        Start();
        Run("click StartButton");
    }

    static void Play(params string[] lines) => lines.ToList().ForEach(Run);

    [Fact]
    public void MenuStartsAndQuits()
    {
        Assert.NotNull(Get<GameManager>("game"));
        Start();
        Run("click ExitGame");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void PlayerOneDragsOnTheLeft()
    {
        // The second drag, near the middle, is expected to leave pluck1 where the first drag put
        // it.
        Play("drag pluck1 -3 2", "drag pluck1 -0.5 1", "hit pluck1");
        Assert.Equal(new Vector2(-3, 2), At("pluck1"));
        Assert.True(Get<AudioSource>("pluck1").isPlaying);
    }

    [Fact]
    public void PlayerTwoDragsOnTheRight()
    {
        Play("drag pluck2 3 1", "drag pluck2 0.5 1");
        Assert.Equal(new Vector2(3, 1), At("pluck2"));
    }

    [Fact]
    public void AiFollowsTheBall()
    {
        Play("wait 0.2");
        Assert.Equal(5, At("pluck2").x, 3);
        // 2 s is 100 steps; after the goal, the AI is expected to stop and stay put for 1.9 s,
        // then move again.
        Play("wait 2", "hit goal1");
        var stopped = At("pluck2");
        Assert.InRange(stopped.x, 0.78f, 0.9f);
        Run("wait 1.9");
        Assert.Equal(stopped, At("pluck2"));
        Play("wait 0.5", "hit pluck2");
        Assert.True(At("pluck2").x > 1.1f && Get<AudioSource>("pluck2").isPlaying);
    }

    [Fact]
    public void BallKeepsItsSpeedOnceHit()
    {
        Play("wait 0.5");
        Assert.Equal(Vector2.zero, Ball().position);
        Play("hit wall1", "wait 0.5");
        // "hit" sets a unit velocity, so this expects the game's scripts to raise the speed to 10
        // and keep it there through 25 steps.
        Assert.Equal(10, Ball().velocity.magnitude, 3);
    }

    [Fact]
    public void GoalScoresAndRespawns()
    {
        Play("hit goal1");
        Assert.Equal("1", Get<TextMeshProUGUI>("s1").text);
        Assert.Equal(Color.red, Get<SpriteRenderer>("goal1").color);
        Assert.True(Get<AudioSource>("goal1").isPlaying);
        Assert.Null(Ball());
        Run("wait 1");
        Assert.Equal(Color.white, Get<SpriteRenderer>("goal1").color);
        Run("wait 1");
        // (2, 0) is ballloc2 from BuildMatch.
        Assert.Equal(new Vector2(2, 0), Ball().position);
        Play("hit goal2", "wait 2");
        Assert.Equal("1", Get<TextMeshProUGUI>("s2").text);
        Assert.Equal(new Vector2(-2, 0), Ball().position);
    }

    [Theory]
    [InlineData("goal1", "11000")]
    [InlineData("goal2", "10100")]
    public void SevenGoalsEndTheMatch(string goal, string shown)
    {
        // Each goal is followed by 2.1 s, so that the respawn seen at 2 s happens before the next
        // hit.
        Play(Enumerable.Repeat(new[] { "hit " + goal, "wait 2.1" }, 7).SelectMany(l => l).ToArray());
        Assert.Equal(shown, Shown("GameEnd", "p1won", "p2won", "pluck1", "pluck2"));
        Assert.Null(Ball());
    }

    [Fact]
    public void PauseAndResume()
    {
        Play("hit pluck1", "wait 0.1");
        var velocity = Ball().velocity;
        // A second click on _pause is expected to keep the game paused rather than resume it.
        Play("click _pause", "wait 0.1", "click _pause");
        Assert.Equal("1000", Shown("menu", "main", "pluck1", "pluck2"));
        Assert.Equal(Vector2.zero, Ball().velocity);
        Run("click _unpause");
        Assert.Equal("0111", Shown("menu", "main", "pluck1", "pluck2"));
        Assert.Equal(velocity, Ball().velocity);
    }

    [Fact]
    public void RestartAndQuitToMenu()
    {
        Play("hit goal1", "click _Restart");
        Assert.Equal("0", Get<TextMeshProUGUI>("s1").text);
        Run("click QuitToMenu");
        Assert.NotNull(Get<MenuManager>("manager"));
    }

    [Fact]
    public void WallsPlayTheWallSound()
    {
        // Only wall1 has an AudioSource, so a hit on wall2 is expected to play wall1's sound.
        Play("hit wall2");
        Assert.True(Get<AudioSource>("wall1").isPlaying);
    }
}
