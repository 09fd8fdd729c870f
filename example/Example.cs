// Plays the Unity host: builds the scenes, runs frames, turns typed lines into mouse, clicks and collisions.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Example
{
    /// <summary>
    /// Start must run first so that a scene exists; the loop then passes each console line to Run
    /// until Application.isQuitting is set or input ends.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        // The menu scene is one object carrying MenuManager, and the match scene is built by
        // BuildMatch.
        SceneManager.builders["main"] = () => new GameObject("manager", typeof(MenuManager));
        SceneManager.builders["SampleScene"] = BuildMatch;
        SceneManager.LoadScene("main");
    }

    public static void Run(string line)
    {
        var words = line.Split(' ');
        switch (words[0])
        {
            case "wait":
                // Each step is 0.02 s, so the seconds are divided by 0.02 and rounded: "wait 2.1"
                // gives 105 steps, and less than half a step gives none.
                for (var i = Math.Round(float.Parse(words[1]) / 0.02f); i > 0; i--)
                {
                    SceneManager.Step(0.02f);
                }
                break;
            case "click":
                // The word is sent as a method name to every object, so "click StartButton" calls
                // StartButton on any component that has it.
                SceneManager.SendToAll(words[1]);
                break;
            case "drag":
                var dragged = Find(words[1]);
                // The mouse position is set even when the object is missing. Down, drag and up are
                // then all sent at this one position, so a drag is a single jump.
                Input.mousePosition = new Vector3(float.Parse(words[2]), float.Parse(words[3]), 0);
                foreach (var method in new[] { "OnMouseDown", "OnMouseDrag", "OnMouseUp" })
                {
                    dragged?.SendMessage(method);
                }
                break;
            case "hit":
                var met = Find(words[1]);
                var ball = GameObject.FindGameObjectWithTag("Ball");
                // The bool conversion is false for null or destroyed objects, so nothing happens
                // when either object is missing.
                if (met && ball)
                {
                    var body = ball.GetComponent<Rigidbody2D>();
                    // The ball gets a unit velocity pointing away from the hit object: with the
                    // ball at the origin and wall1 at (0, 5), it gets (0, -1). Only the hit object
                    // receives OnCollisionEnter2D.
                    body.velocity = (body.position - met.transform.position).normalized;
                    met.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ball });
                }
                break;
        }
        // After every command, known or not, each active object is printed with its position and
        // then its text or, if it has none, its sprite colour.
        foreach (var g in SceneManager.objects.Where(g => g.activeSelf))
        {
            var text = g.GetComponent<TextMeshProUGUI>();
            var sprite = g.GetComponent<SpriteRenderer>();
            Console.WriteLine($"  {g.name} {(Vector2)g.transform.position}{(text ? " " + text.text : sprite ? " " + sprite.color : "")}");
        }
        Console.WriteLine();
    }

    static GameObject Find(string name)
    {
        var found = SceneManager.objects.FirstOrDefault(g => g.name == name);
        if (found == null)
        {
            Console.WriteLine($"no {name}");
        }
        return found;
    }

    static GameObject At(string name, float x, float y, params Type[] types)
    {
        var g = new GameObject(name, types);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// The field must be a non-public instance field that reflection finds on the target's type;
    /// any other name makes GetField return null and the call throw.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static void BuildMatch()
    {
        new GameObject("camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        // The prefab stays inactive, so it gets no Awake, Start or messages, and
        // FindGameObjectWithTag skips it. Its clone is the live ball at the origin.
        var prefab = new GameObject("ball", typeof(Rigidbody2D), typeof(Ball)) { tag = "Ball" };
        prefab.SetActive(false);
        GameObject.Instantiate(prefab, default, default);
        var pluck1 = At("pluck1", -6, 0, typeof(Rigidbody2D), typeof(Pluck1Controller), typeof(AudioSource));
        pluck1.GetComponent<Pluck1Controller>().puck = pluck1.GetComponent<AudioSource>();
        var pluck2 = At("pluck2", 6, 0, typeof(Rigidbody2D), typeof(AIcontroller), typeof(PluckController2), typeof(AudioSource));
        pluck2.GetComponent<AIcontroller>().puck = pluck2.GetComponent<AudioSource>();
        // Only wall1 has an AudioSource and the Awall tag.
        At("wall1", 0, 5, typeof(Walls), typeof(AudioSource)).tag = "Awall";
        At("wall2", 0, -5, typeof(Walls));
        var gm = At("game", 0, 0, typeof(GameManager)).GetComponent<GameManager>();
        // goal1 sits at x 9 with postno 1, and goal2 sits at x -9 with postno 2.
        foreach (var (name, x, postno) in new[] { ("goal1", 9f, 1), ("goal2", -9f, 2) })
        {
            var post = At(name, x, 0, typeof(SpriteRenderer), typeof(AudioSource), typeof(GoalPost)).GetComponent<GoalPost>();
            post.goal = post.GetComponent<AudioSource>();
            Set(post, "postno", postno);
            Set(post, "gm", gm);
        }
        foreach (var name in new[] { "main", "menu", "GameEnd" })
        {
            Set(gm, name, At(name, 0, 0, typeof(Canvas)).GetComponent<Canvas>());
        }
        foreach (var (name, value) in new[] { ("s1", "0"), ("s2", "0"), ("p1won", "Player 1 wins"), ("p2won", "Player 2 wins") })
        {
            var text = At(name, 0, 0, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            text.text = value;
            Set(gm, name, text);
        }
        Set(gm, "pluck1", pluck1);
        Set(gm, "pluck2", pluck2);
        // These empty objects mark (-2, 0) and (2, 0) as ballloc1 and ballloc2.
        Set(gm, "ballloc1", At("ballloc1", -2, 0).transform);
        Set(gm, "ballloc2", At("ballloc2", 2, 0).transform);
        Set(gm, "Ballprefab", prefab);
    }
}
