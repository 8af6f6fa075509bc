/*
 * Destroys whatever hits it and keeps the score. "stick" hits count as kills: they raise the
 * session count and the saved "Total", update "High" when it is beaten, decrement enemycount and
 * spawn more enemies below two. A "Bowman" hit ends the game: it shows the game-over panel, hides
 * the hurdle, stops the shooter and shows an ad. The static count tracks game overs across scene
 * reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class destroyObject : MonoBehaviour {

    GameManager gm;
    public GameObject text;
    public GameObject GameOver;

    public Text enemyText;
    public Text enemyTextT;
    public Text enemyTotal;
    private AnemyShootAI asAI;
    private int enemyKill;
    public Text BestSCore, CurrentScore;
    iOSReviewRequest rr;
    private static int count = 0;
    // Use this for initialization
    void Start () {
        rr = FindObjectOfType<iOSReviewRequest>();
        // count rises by one per game over. So on the Start after the fourth game over, a review
        // is requested and the counter resets.
        if(count>3)
        {
            count = 0;
            rr.Request();
        }
        gm = FindObjectOfType<GameManager>();
        asAI = FindObjectOfType<AnemyShootAI>();
        enemyKill = 0;

        int highScore = PlayerPrefs.GetInt("High");

        enemyText.text = enemyKill.ToString();
        enemyTextT.text = highScore.ToString();
        int tempTotal = PlayerPrefs.GetInt("Total");
        enemyTotal.text = tempTotal.ToString();

        adManager.Instance.LoadAd();
    }
	
	// Update is called once per frame
	void Update () {
        // Looked up every frame, so asAI refers to whichever shooter exists now.
        asAI = FindObjectOfType<AnemyShootAI>();
	}

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Destroy takes effect at the end of the frame, so the tag and parent can still be read
        // below.
        Destroy(col.gameObject);
        if(col.gameObject.tag=="stick")
        {
            print("inside destroy");

            int valueTemp = PlayerPrefs.GetInt("Total");
            int temp = PlayerPrefs.GetInt("High");
            enemyKill++;
            valueTemp++;
            enemyTotal.text = valueTemp.ToString();
            PlayerPrefs.SetInt("Total", valueTemp);

            if (temp<enemyKill)
            {
                PlayerPrefs.SetInt("High", enemyKill);
                temp = PlayerPrefs.GetInt("High");

            }



            enemyText.text = enemyKill.ToString();
            enemyTextT.text = temp.ToString();
           
                CurrentScore.text = enemyKill.ToString();

            gm.enemycount--;
            print("killiiggg" + gm.enemycount);

            // Once fewer than two enemies remain, GameManager creates more.
            if (gm.enemycount < 2)
            {

                gm.createAnemy();
               
            }

            // Removes the whole enemy that owns the stick, not only the stick.
            Destroy(col.transform.parent.gameObject);


        }

        if(col.gameObject.tag=="Bowman")
        {
            int temp = PlayerPrefs.GetInt("High");
            print("inside destroy");


            CurrentScore.text = enemyKill.ToString();
            BestSCore.text = temp.ToString();
            GameOver.SetActive(true);
            gm.hurdle.SetActive(false);
            asAI.shot = false;
            Destroy(col.transform.parent.gameObject);
            adManager.Instance.ShowAd();
            // Counted here and read in the next Start to decide when to ask for a review.
            count++;
           
            adManager.Instance.ShowAd();

        }



    }

    void replay()
    {
        SceneManager.LoadScene(0);
    }
}
