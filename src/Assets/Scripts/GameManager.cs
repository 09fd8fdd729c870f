/*
 * Tracks both scores, respawns the ball after each goal, shows the win screen at seven points, and
 * toggles pause. GoalPost calls p1scored or p2scored, and later calls SpawnNewBall, which reads
 * the lastscored value those calls set. Pausing and unpausing find the ball by tag again each
 * time, because the spawned balls replace destroyed ones. Both also toggle the paddles, since
 * inactive objects get no mouse events. The isPaused flag makes repeated calls do nothing.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [SerializeField] private Canvas main;
    [SerializeField] private Canvas menu;
    [SerializeField] private Canvas GameEnd;
    [SerializeField] private TextMeshProUGUI p1won;
    [SerializeField] private TextMeshProUGUI p2won;
    [SerializeField] private TextMeshProUGUI s1;
    [SerializeField] private TextMeshProUGUI s2;
    [SerializeField] private GameObject pluck1;
    [SerializeField] private GameObject pluck2;
    private GameObject ball;
    [SerializeField] private Transform ballloc1;
    [SerializeField] private Transform ballloc2;
    [SerializeField] private GameObject Ballprefab;
    public int p1score = 0;
    public int p2score = 0;

    /// <summary>
    /// Holds 0 until the first goal, then 1 or 2 for whichever player scored most recently.
    /// </summary>
    public int lastscored = 0;

    bool isPaused = false;

    void Start()
    {
        menu.gameObject.SetActive(false);
        GameEnd.gameObject.SetActive(false);
        p1won.gameObject.SetActive(false);
        p2won.gameObject.SetActive(false);
        ball = GameObject.FindGameObjectWithTag("Ball");
    }

    public void p1scored()
    {
        p1score++;
        s1.text = p1score.ToString();
        lastscored = 1;
    }

    public void p2scored()
    {
        p2score++;
        s2.text = p2score.ToString();
        lastscored = 2;
    }

    public void SpawnNewBall()
    {
        // While lastscored is 0, neither branch runs and no ball spawns.
        if(lastscored == 1)
        {
            // After player one scores, the new ball appears at ballloc2; after player two scores,
            // it appears at ballloc1.
            ball = Instantiate(Ballprefab, ballloc2.position, ballloc2.rotation);
        }

        if(lastscored == 2)
        {
            ball = Instantiate(Ballprefab, ballloc1.position, ballloc1.rotation);
        }

        
    }

    private void Update()
    {
        // This is checked every frame. The first player to reach 7 hides the pause menu, the ball
        // and both paddles, and shows their own win text. Player one is tested first, so if both
        // scores were 7 or more, only p1won would show.
        if(p1score >= 7)
        {
            menu.gameObject.SetActive(false);
            if (ball) {
                ball.SetActive(false);
            }
            pluck1.SetActive(false);
            pluck2.SetActive(false);
            GameEnd.gameObject.SetActive(true);
            p1won.gameObject.SetActive(true);
        }else if (p2score >= 7)
        {
            menu.gameObject.SetActive(false);
            if (ball)
            {
                ball.SetActive(false);
            }
            pluck1.SetActive(false);
            pluck2.SetActive(false);
            GameEnd.gameObject.SetActive(true);
            p2won.gameObject.SetActive(true);
        }
    }

    public void _unpause()
    {
        if (isPaused)
        {
            isPaused = false;
            menu.gameObject.SetActive(false);
            main.gameObject.SetActive(true);
            ball = GameObject.FindGameObjectWithTag("Ball");
            if (ball) {
                // Restores the velocity that Ball.pauseball saved.
                ball.GetComponent<Ball>().Unpause();
            }
            pluck1.SetActive(true);
            pluck2.SetActive(true);
        }
    }
    public void _pause()
    {
        if (!isPaused)
        {
            isPaused = true;
            menu.gameObject.SetActive(true);
            main.gameObject.SetActive(false);
            ball = GameObject.FindGameObjectWithTag("Ball");
            if (ball) {
                ball.GetComponent<Ball>().pauseball();
            }
            pluck1.SetActive(false);
            pluck2.SetActive(false);
        }
    }

    public void _Restart()
    {
        // Reloading the scene by name resets every score and object.
        SceneManager.LoadScene("SampleScene");
    }

    public void QuitToMenu()
    {
        SceneManager.LoadScene("main");
    }
}
