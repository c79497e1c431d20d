using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
/// <summary>
/// Shows a rewarded video and adds one star when it finishes. It reads GameManager and UIManager
/// from the same GameObject.
/// </summary>
public class PlayAds : MonoBehaviour
{
    public Text failed;// text-output-fail Ad
    /// <summary>
    /// Blocks a second Show while one ad is pending. Every result in HandleShowResult sets it back
    /// to true.
    /// </summary>
    private bool canClick;//online monetization ad's only
    private string gameId = "YOUR_GAME_ID";// android game id

    // Uses the Mono Behaviour's Start event to initalize the advertisement.
    public void Start()
    {
        canClick = true;
        failed.enabled = false;
        //sets failed to false because its an on and off button/text
        //initializes our gameObject(game(our android id))
        Advertisement.Initialize(gameId);
    }

    // This demonstrates how to create the Show options and call the actual advert asset to be displayed in the game.
    public void ShowRewardedVideo()
    {
        if (canClick)
        {
            ShowOptions options = new ShowOptions();
            //resultCallback is used to determine if the ad was completed, skipped, or failed to display
            options.resultCallback = HandleShowResult;

            // Calls the Advertisement system to check if the player is allowed to watch the ad and evaluate the outcome to react properly.
            Advertisement.Show("rewardedVideo", options);
            //sets can click false because if true we would be able to click watch more than once and we can only watch an ad once in our game
            canClick = false;
           
        }
    }
    //When a player finishes the video, our unity event will check to see if the player is elegible for a reward, then adds +1 to our 
    //already exisiting starScore script
    private void HandleShowResult(ShowResult result)
    {
        // Only Finished grants a star. Skipped and Failed just re-enable the button.
        switch (result)
        {
            case ShowResult.Finished:
                    Debug.Log("Video completed - Offer a reward to the player");
                    //allows us to click again after we watched a video
                    //gives us a +1 (star)
                    GetComponent<GameManager>().starScore = GetComponent<GameManager>().starScore + 1;
                    GetComponent<UIManager>().starScoreText.text = GetComponent<GameManager>().starScore.ToString();
                    GetComponent<UIManager>().starScoreShopText.text = GetComponent<GameManager>().starScore.ToString();
                    PlayerPrefs.SetInt("StarScore", GetComponent<GameManager>().starScore);
                    canClick = true;
                    break;
                case ShowResult.Skipped:
                    Debug.LogWarning("Video was skipped - Do NOT reward the player");
                    //allows us to click again after we watched a video
                    canClick = true;
                    break;
                case ShowResult.Failed:
                    Debug.LogError("Video failed to show");
                    //fail text
                    StartCoroutine(adfailed(2f));
                    //allows us to click again after we watched a video
                    canClick = true;
                    break;
        }
    }
    /// <summary>
    /// Shows the failure text for wait seconds, then hides it.
    /// </summary>
    private IEnumerator adfailed(float wait)
    {
        failed.enabled = true;
        yield return new WaitForSeconds(wait);
        failed.enabled = false;
    }
}
