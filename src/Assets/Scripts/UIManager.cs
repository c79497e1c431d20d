using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Switches cameras and panels between the menu, the shop and the game. It keeps the labels in step
/// with GameManager on the same GameObject.
/// </summary>
public class UIManager : MonoBehaviour
{
    //everything with a gameobject is derived from the unity inspector, allows us to drag the gameobjecst into the script 
    //that gameobject to transfor to the inspector
    public Camera shopCamera;
    public Camera mainCamera;
    public GameObject inGameCounter;
    public GameObject startGameUI;
    public GameObject shopGameUI;
    public GameObject restart;

    public Text starScoreShopText;
    public Text starScoreText;
    public Text lastScoreText;
    public Text currentScoreText;
    public Text highScoreText;
    public int mute; // is for the modif

    // Use this for initialization
    void Start()
    {
        // A missing key reads as 0, which leaves sound on. Only a value of 1 mutes.
        mute = PlayerPrefs.GetInt("sound");
        isMuted();
        mainCamera.enabled = true;
        shopCamera.enabled = false;
        shopGameUI.gameObject.SetActive(false);
        startGameUI.gameObject.SetActive(true);
        inGameCounter.SetActive(false);
        highScoreText.text = GetComponent<GameManager>().highScore.ToString();
        starScoreText.text = GetComponent<GameManager>().starScore.ToString();
        starScoreShopText.text = GetComponent<GameManager>().starScore.ToString();
    }

    /// <summary>
    /// Undoes what Die set: speed, the hidden sprite, the click lock and the freeze.
    /// </summary>
    public void Play()
    {
        //reset our speed+
        GetComponent<PlayerScript>().speed = 150f;
        //reveals our restart button
        restart.SetActive(true);
        //hides deathSystem, base default settings
        GetComponent<PlayerScript>().deathSystem.gameObject.SetActive(false);
        //refreshes our velocity
        GetComponent<PlayerScript>().player.velocity = Vector2.zero;
        //sets our player back to the 0,0 
        GetComponent<PlayerScript>().player.gameObject.transform.position = new Vector3(0, 0, 0);
        //our player has been hidden for a while we will make it appear
        GetComponent<PlayerScript>().player.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        // we are lettings us use our mouse/click functionality
        GetComponent<PlayerScript>().canClick = true;
        //removes our constraints
        GetComponent<PlayerScript>().player.constraints = RigidbodyConstraints2D.None;
        startGameUI.gameObject.SetActive(false);
        //displays our score
        inGameCounter.SetActive(true);
    }
    public void Shop()
    {
        mainCamera.enabled = false;
        shopCamera.enabled = true;
        shopGameUI.gameObject.SetActive(true);
        startGameUI.gameObject.SetActive(false);
    }
    public void Back()
    {
        mainCamera.enabled = true;
        shopCamera.enabled = false;
        startGameUI.gameObject.SetActive(true);
        shopGameUI.gameObject.SetActive(false);
    }
    public void OnDeath()
    {
        inGameCounter.SetActive(false);
        // The restart button is hidden while the menu shows. Play brings it back.
        restart.SetActive(false);
        startGameUI.gameObject.SetActive(true);
        lastScoreText.text = GetComponent<GameManager>().lastScore.ToString();
        // PlayerScript adds the run's stars just before Die calls this, so the star labels are
        // refreshed here.
        starScoreText.text = GetComponent<GameManager>().starScore.ToString();
        starScoreShopText.text = GetComponent<GameManager>().starScore.ToString();
    }
    public void toggleMute() // click the modif (universial script)
    {
        mute++;
        // Saved before the wrap, so the stored value can be 3. isMuted maps it back to 1 when it
        // is loaded.
        PlayerPrefs.SetInt("sound", mute);
        isMuted();
    }
    private void isMuted() // checks to see if we can mute/unmute
    {
        // Each toggle adds one and 3 wraps to 1. From 0 the cycle runs 1 muted, 2 sound, then 3
        // read as 1 muted.
        if(mute == 3)
        {
            mute = 1;
        }
        if(mute == 1)
        {
            mainCamera.GetComponent<AudioSource>().enabled = false;
            GetComponent<AudioSource>().enabled = false;
        } else {
            mainCamera.GetComponent<AudioSource>().enabled = true;
            GetComponent<AudioSource>().enabled = true;
        }
    }
}
