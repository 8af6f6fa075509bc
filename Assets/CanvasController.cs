/*
 * Controls the menu and level selection. Start unlocks the level buttons up to the saved "Round"
 * value. If PlayCurrent asked for a replay before reloading scene 0, Start relaunches the stored
 * level. The static fields keep their values across that reload. LevelGame hides the panels, sets
 * the GameManager round, creates enemies and calls startNextRound after 1 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasController : MonoBehaviour
{

    public GameObject levelpanel;
    public GameObject mainpanel;
    public GameObject GameOverpanel;
    public GameObject[] locks;
    private GameManager gm;
    public static int current;
    /// <summary>
    /// Static so it survives SceneManager.LoadScene, which Start relies on after PlayCurrent.
    /// </summary>
    private static bool replayCurrent = false;
    private SoundController sc;

    // Use this for initialization
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        sc = FindObjectOfType<SoundController>();
        int currentRound = PlayerPrefs.GetInt("Round");
        print("round is" + currentRound);


        // With a Round of 3, this hides locks[2], locks[1] and locks[0]. With 0 it hides none.
        // locks needs at least Round entries.
        while (currentRound > -1)
        {

            currentRound--;

            if (currentRound > -1)
            {
                locks[currentRound].SetActive(false);
            }

        }

        if(replayCurrent)
        {
            LevelGame(current);
            replayCurrent = false;
        }
           

        
        sc.BackGround();
        sc.BackGround2();

    }


    void Update()
    {
    }



    public void playGame()
    {
        sc.ButtonClickPlay();
        mainpanel.SetActive(false);
        levelpanel.SetActive(true);
    }

    public void Back()
    {
        sc.ButtonClickPlay();
        levelpanel.SetActive(false);
        mainpanel.SetActive(true);
    }

    public void LevelGame(int r)
    {
        sc.ButtonClickPlay();
        levelpanel.SetActive(false);
        mainpanel.SetActive(false);
        gm.forceApply = true;
        gm.round = r;
        gm.createAnemy();
        Invoke("CheckRound", 1f);
        // Stored so that PlayCurrent can relaunch this level after the scene reloads.
        current = r;
      

    }

    public void replay()
    {
        sc.ButtonClickPlay();
        SceneManager.LoadScene(0);
    }

    void CheckRound()
    {
        gm.startNextRound();


    }


    public void PlayCurrent()
    {
        sc.ButtonClickPlay();
        replayCurrent = true;
        SceneManager.LoadScene(0);

    }
}
