/*
 * Keeps the score, the saved high and star totals, the collectible shard and where the reverse
 * switches sit. Start places a shard and both switch pairs. The player's trigger and collision
 * handlers call Score and the ReverseSwitch methods, and OnDeathStart resets them. The point10 and
 * point20 flags set in Score decide, at the next switch placement, whether extra copies above and
 * below each switch are spawned.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{   //scores
    public int currentScore;
    public int highScore;
    public int lastScore;
    public int currentStarScore;
    public int starScore;
    //score shard
    public GameObject starShard;
    private GameObject starClone;
    public bool point10;
    public bool point20;
    //reverse switches
    //left
    public GameObject leftReverseSwitch;
    private GameObject lrs1;
    private GameObject lrs2;
    //right
    public GameObject rightReverseSwitch;
    private GameObject rrs1;
    private GameObject rrs2;
    //spawn area
    private float xMin = -2f;
    private float xMax = 2f;
    private float yMin = -4f;
    private float yMax = 4f;
    //reverse switch location setting
    private GameObject[] leftSide;
    private GameObject currentLeft;
    private int leftIndex;
    private GameObject[] rightSide;
    private GameObject currentRight;
    private int rightIndex;
    /// <summary>
    /// Extra switch copies sit 0.75 units above (+) and below (-) the tagged switch.
    /// </summary>
    private Vector3 switchOffset = new Vector3(0, 0.75f, 0);
    
    void Awake()
    {
        
        // GetInt returns 0 for a missing key, so a first run starts both totals at zero.
        starScore = PlayerPrefs.GetInt("StarScore");
        highScore = PlayerPrefs.GetInt("HighScore");
    }

    // Use this for initialization
    void Start()
    {
        SpawnShard();
        ReverseSwitchRight();
        ReverseSwitchLeft();
    }
    //spawn reverseSwitchRight
    public void ReverseSwitchRight()
    {
        DestroyRight();
        rightSide = GameObject.FindGameObjectsWithTag("right");
        // The int overload excludes the upper bound, so the index is valid; with no object tagged
        // "right" the range is 0 and indexing the empty array throws.
        rightIndex = UnityEngine.Random.Range(0, rightSide.Length);
        currentRight = rightSide[rightIndex];
        GameObject.FindGameObjectWithTag("ReverseSwitchRight").transform.position = currentRight.transform.position;
        // Example: at score 7, point10 is true and point20 false, so only the lower copy rrs2 is
        // spawned; at 10 or more, neither is.
        if (point10 == false)
        {
            rightIndex = UnityEngine.Random.Range(0, rightSide.Length + 1);
            rrs1 = Instantiate(rightReverseSwitch, GameObject.FindGameObjectWithTag("ReverseSwitchRight").transform.position + switchOffset, Quaternion.AngleAxis(190, Vector3.up));
            rrs1.transform.localScale = new Vector3(0.75f, 0.75f, 0);
        }
        if (point20 == false)
        {
            rightIndex = UnityEngine.Random.Range(0, rightSide.Length + 2);
            rrs2 = Instantiate(rightReverseSwitch, GameObject.FindGameObjectWithTag("ReverseSwitchRight").transform.position - switchOffset, Quaternion.AngleAxis(190, Vector3.up));
            rrs2.transform.localScale = new Vector3(0.75f, 0.75f, 0);
        }
    }
    //spawn reverseSwitchLeft
    public void ReverseSwitchLeft()
    {
        DestroyLeft();
        leftSide = GameObject.FindGameObjectsWithTag("left");
        leftIndex = UnityEngine.Random.Range(0, leftSide.Length);
        currentLeft = leftSide[leftIndex];
        GameObject.FindGameObjectWithTag("ReverseSwitchLeft").transform.position = currentLeft.transform.position;
        if (point10 == false)
        {
            leftIndex = UnityEngine.Random.Range(0, leftSide.Length + 1);
            lrs1 = Instantiate(leftReverseSwitch, GameObject.FindGameObjectWithTag("ReverseSwitchLeft").transform.position + switchOffset, Quaternion.identity);
            lrs1.transform.localScale = new Vector3(0.75f, 0.75f, 0);
        }
        if (point20 == false)
        {
            leftIndex = UnityEngine.Random.Range(0, leftSide.Length + 2);
            lrs2 = Instantiate(leftReverseSwitch, GameObject.FindGameObjectWithTag("ReverseSwitchLeft").transform.position - switchOffset, Quaternion.identity);
            lrs2.transform.localScale = new Vector3(0.75f, 0.75f, 0);
        }
        
        
    }
    //destroy left reverse switch
    public void DestroyLeft()
    {
        // Removes the copies from the previous placement first, so copies don't pile up.
        Destroy(lrs1);
        Destroy(lrs2);

    }
    //destroy right reverse switch
    public void DestroyRight()
    {
        Destroy(rrs1);
        Destroy(rrs2);

    }
    public void SpawnShard()
    {
        Vector2 randomPosition = new Vector2(UnityEngine.Random.Range(xMin, xMax), UnityEngine.Random.Range(yMin, yMax));
        starClone = Instantiate(starShard, randomPosition, Quaternion.identity);
    }
    public void Score()
    {
        lastScore = currentScore;
        GetComponent<UIManager>().currentScoreText.text = currentScore.ToString();
        // The thresholds are 5 and 10 and are recomputed on each call, so a lower score clears the
        // flags again.
        if (currentScore >= 5)
        {
            point10 = true;
        }
        else
        {
            point10 = false;
        }
        if (currentScore >= 10)
        {
            point20 = true;
        }
        else
        {
            point20 = false;
        }
        // The >= also rewrites the high score on a tie, including 0 against a stored 0.
        if (currentScore >= highScore)
        {
            highScore = currentScore;
            GetComponent<UIManager>().highScoreText.text = highScore.ToString();
            PlayerPrefs.SetInt("HighScore", highScore);
        }
        Destroy(starClone);
        SpawnShard();
        
    }
    public void OnDeathStart()
    {
        point10 = false;
        point20 = false;
        // Score runs after zeroing, so lastScore becomes 0, both flags end false and the shard is
        // respawned; the switches are then placed with both extra copies.
        currentScore = 0;
        Score();
        ReverseSwitchLeft();
        ReverseSwitchRight();
    }

}
