using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop buttons and sprite purchases. There is one button per child of container, in child order.
/// </summary>
public class ShopManager : MonoBehaviour
{
    //shop variables
    public Transform container;
    public SpriteRenderer thisSprite;
    public Sprite[] character = new Sprite[6];
    public Sprite selectedSprite;
    public Text buySetText;
    public Text notEnough;
    private int selectedSpriteIndex;

    /// <summary>
    /// Index i costs 5 times i stars, so index 3 costs 15.
    /// </summary>
    private int[] colorCost = new int[] { 0, 5, 10, 15, 20, 25, 30, 35, 40 };

    void Awake()
    {
        //enable or disable Text
        notEnough.enabled = false;
        thisSprite = GetComponent<PlayerScript>().spriteRendered;
        //refreshes selectedSpriteIndex
        selectedSpriteIndex = PlayerPrefs.GetInt("currentSprite");
        //selctedSprite are the colors that we see in the shop
        selectedSprite = character[selectedSpriteIndex];
    }


    void Start()
    {
        //in unity we have an empty gameobject with a ton of other empty gameobj with in
        //we open looping to go through all the gameobjects in there
        int i = 0;
        foreach (Transform child in container)
        {
            //storing our current character index
            int currentCharacterIndex = i;
            //selects the button component
            Button childButton = child.GetComponent<Button>();
            
            //unity event called onClick
            //unity action 
            childButton.onClick.AddListener(() =>
            {
                OnCharacterSelect(currentCharacterIndex);
            });
            //selects image component
            Image childImage = child.GetComponent<Image>();
            //our shop selected sprite for the specific button
            childImage.sprite = character[currentCharacterIndex];
            i++;
        }
    }
    /// <summary>
    /// Applies and saves the sprite at selectedSpriteIndex as the current one.
    /// </summary>
    void SetCharacter(int index)
    {
        GetComponent<PlayerScript>().spriteRendered.sprite = character[selectedSpriteIndex];
        buySetText.text = "current";
        PlayerPrefs.SetInt("currentSprite", selectedSpriteIndex);
    }
    void OnCharacterSelect(int currentCharacterIndex)
    {
        // Remembered so that Buy acts on the last button pressed.
        selectedSpriteIndex = currentCharacterIndex;
        //checking to see if this specific sprite is unlocked
        if (SaveManager.Instance.IsSpriteOwned(currentCharacterIndex))
        {
            //buy = selected
            buySetText.text = "Select";
            //if our selected sprite value matches the index chosen
            if (GetComponent<PlayerScript>().spriteRendered.sprite == character[selectedSpriteIndex])
            {
                //buy = selected
                buySetText.text = "current";
            }
        }
        else
        {
            //our star score is equal to our color cost
            //"buy" our colors
            buySetText.text = "Buy: " + colorCost[currentCharacterIndex].ToString();
        }
    }
    public void Buy()
    {
        // An owned sprite is only selected and no stars are taken. Unlocking again sets the same
        // bit.
        if (SaveManager.Instance.IsSpriteOwned(selectedSpriteIndex))
        {
            SaveManager.Instance.UnlockSprite(selectedSpriteIndex);
            SetCharacter(selectedSpriteIndex);
        }
        else if (GetComponent<GameManager>().starScore >= (colorCost[selectedSpriteIndex]))
        {
            SaveManager.Instance.UnlockSprite(selectedSpriteIndex);
            // With 12 stars, buying index 2 (cost 10) leaves 2. The labels and the saved StarScore
            // follow.
            GetComponent<GameManager>().starScore = GetComponent<GameManager>().starScore - colorCost[selectedSpriteIndex];
            GetComponent<UIManager>().starScoreText.text = GetComponent<GameManager>().starScore.ToString();
            GetComponent<UIManager>().starScoreShopText.text = GetComponent<GameManager>().starScore.ToString();
            Debug.Log("bought");
            SetCharacter(selectedSpriteIndex);
            PlayerPrefs.SetInt("StarScore", GetComponent<GameManager>().starScore);
        }
        //"buy" isn't enough 
        else
        {
            StartCoroutine(NotEnough(2f));
        }
    }
    IEnumerator NotEnough(float waittime)
    {
        //enables text
        notEnough.enabled = true;
        yield return new WaitForSeconds(waittime);
        //stops text
        notEnough.enabled = false;
    }
}
