using UnityEngine;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts should use it from Start onward. The last instance to wake
    /// replaces it.
    /// </summary>
    public static SaveManager Instance { get; set; }
    public SaveState state;
    void Awake()
    {
        Instance = this;
        Load();
    }
    //Save stuff
    public void Save()
    {
        PlayerPrefs.SetString("save", state.Serialize());
    }

    public void Load()
    {
        //checks to see if our saving variable has "save" or not
        if (PlayerPrefs.HasKey("save"))
        {
            //and deserialize it
            state = PlayerPrefs.GetString("save").Deserialize<SaveState>();
            Debug.Log("loading old save");
        }
        else
        {
            // A fresh state owns no sprites. It is saved at once so HasKey finds it on the next
            // launch.
            state = new SaveState();
            Save();
            Debug.Log("no save found, creating new one");
        }
    }
    //checks if our sprite is owned
    public bool IsSpriteOwned(int index)
    {
        //bit shifting using
        //AND
        return (state.spriteOwned & (1 << index)) != 0;
    }
    //unlock our sprite
    public void UnlockSprite(int index)
    {
        //SAVING AND BIT SHIFTING
        //OR
        state.spriteOwned |= 1 << index;
        Save();
    }
}

public class SaveState
{
    public int spriteOwned = 0;
}
