using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Movement, tap input and collisions for the player. It reads GameManager, UIManager and
/// ShopManager from its own GameObject.
/// </summary>
public class PlayerScript : MonoBehaviour
{
    public bool canClick;
    public Rigidbody2D player;
    public ParticleSystem deathSystem;
    public AudioClip deathSound;
    public AudioClip tapSound;
    public Sprite currentSprite;
    public SpriteRenderer spriteRendered;
    AudioSource source;

    public float speed = 150f;
    public float jump = 250f;
    // Use this for initialization
    void Start()
    {
        spriteRendered = GetComponent<SpriteRenderer>();
        // ShopManager sets selectedSprite in its Awake, which runs before this Start, so the saved
        // sprite is shown from the first frame.
        currentSprite = GetComponent<ShopManager>().selectedSprite;
        spriteRendered.sprite = currentSprite;
        source = GetComponent<AudioSource>();
        canClick = false;
        // The death particles are a child object. They stay stopped until Die shows them.
        deathSystem = GetComponentInChildren<ParticleSystem>();
        deathSystem.Stop();
        player = GetComponent<Rigidbody2D>();
        //constraints the player to the start menu
        player.constraints = RigidbodyConstraints2D.FreezeAll;
        player.AddForce(new Vector2(speed, 0));
    }

    void Update()
    {
        if (canClick == true && Input.GetMouseButtonDown(0))
        {
            // The first tap releases the freeze left by Start or by Die.
            if (player.constraints == RigidbodyConstraints2D.FreezeAll)
            {
                player.constraints = RigidbodyConstraints2D.None;
            }
            // Velocity is cleared so every tap gives the same impulse whatever the current fall
            // speed.
            player.velocity = Vector2.zero;
            player.AddForce(new Vector2(speed, jump));


            //audio
            source.clip = tapSound;
            source.Play();
        }
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        //if the gameobjec with the tag wall touches smth die
        if (coll.gameObject.tag == "Wall")
        {
            #region Saving
            //gets our current score, lets do this if we have 5(because we get 0.2 star, for every 1 score)
            if (GetComponent<GameManager>().currentScore >= 5)
            {
                //devides the current score by 5, this gives us a satisfying ratio
                GetComponent<GameManager>().currentStarScore = GetComponent<GameManager>().currentScore/5;
                //refreshes our star
                GetComponent<GameManager>().starScore = GetComponent<GameManager>().currentStarScore + GetComponent<GameManager>().starScore;
                //saves our starScore
                PlayerPrefs.SetInt("StarScore", GetComponent<GameManager>().starScore);
            }
            #endregion
            // Stars are saved before Die because Die resets currentScore through OnDeathStart.
            Die();
        }
        //everything under this changes the direction of movement
        #region left
        if (coll.gameObject.tag == "ReverseSwitchLeft" && speed == -150)
        {
            speed = 150f;
            player.velocity = Vector2.zero;
            player.AddForce(new Vector2(speed, 0));
            // Moves that side's switch to a new random anchor.
            GetComponent<GameManager>().ReverseSwitchLeft();
        }
        #endregion

        #region right
        if (coll.gameObject.tag == "ReverseSwitchRight" && speed == 150f)
        {
            speed = -150f;
            player.velocity = Vector2.zero;
            player.AddForce(new Vector2(speed, 0));
            GetComponent<GameManager>().ReverseSwitchRight();
        }
        #endregion
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        //if our player hits the star, adds +1 to our current score
        if (coll.gameObject.tag == "Shard")
        {
            // Score reads currentScore, so it must run after the increment.
            GetComponent<GameManager>().currentScore = GetComponent<GameManager>().currentScore + 1;
            GetComponent<GameManager>().Score();
        }
    }
    public void Die()
    {
        //emmidatly sets our speed to + velocity so when we respawn we don't face died with the wrong velocity direction
        speed = 150f;
        //sound
        source.clip = deathSound;
        source.Play();
        //makes our game think we have died
        GetComponent<UIManager>().OnDeath();
        //Starts our methods that are activated when we die
        GetComponent<GameManager>().OnDeathStart();
        //freezes our player because we dont want to play around in the wrong direction
        canClick = false;
        deathSystem.gameObject.SetActive(true);
        // The body stays frozen until Play or the next tap releases it.
        player.constraints = RigidbodyConstraints2D.FreezeAll;
        player.gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }
}
