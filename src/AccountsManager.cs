using UnityEngine;

/// <summary>
/// Persistent singleton holding the stored copy of the three save slots in PlayerPrefs, one key
/// per field, slot and column (e.g. "Chapter1_0"); ProfileManager holds the copy in memory.
/// </summary>
public class AccountsManager : MonoBehaviour
{
    public static AccountsManager instance = null;

    [Header("Slot Texts (slot 1 to 3)")]
    public tk2dTextMesh[] tk2dSlotText;

    void Awake()
    {
        // Set in Awake because ProfileManager.Start reads it; the first copy survives scene loads
        // so chapter scenes can save, and later copies destroy themselves.
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// A slot never saved reads as an empty one: Chapter "----", Checkpoint "New Game", Time and
    /// Highest "0".
    /// </summary>
    public string getValue(string field, int slot, int column)
    {
        string sEmpty = "0";
        if (field == "Chapter")
        {
            sEmpty = "----";
        }
        if (field == "Checkpoint")
        {
            sEmpty = "New Game";
        }
        return PlayerPrefs.GetString(field + slot + "_" + column, sEmpty);
    }

    /// <summary>
    /// Writes to the slot selected by ProfileManager.userAccount (Account01 is slot 1). Saved to
    /// disk at once, since the app may be closed while paused.
    /// </summary>
    public void changeValue(string field, string value, int column)
    {
        PlayerPrefs.SetString(field + (int)ProfileManager.instance.userAccount + "_" + column, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Shows each stored slot's chapter, checkpoint and play time (h:mm:ss) on its slot text.
    /// </summary>
    public void UpdateText()
    {
        for (int i = 0; i < tk2dSlotText.Length; i++)
        {
            // The slot texts belong to the menu, so they are gone when a chapter scene saves.
            if (tk2dSlotText[i] == null)
            {
                continue;
            }
            int iTime = (int)float.Parse(getValue("Time", i + 1, 0));
            tk2dSlotText[i].text = getValue("Chapter", i + 1, 0) + "\n" + getValue("Checkpoint", i + 1, 0) + "\n"
                + string.Format("{0}:{1:00}:{2:00}", iTime / 3600, iTime / 60 % 60, iTime % 60);
            tk2dSlotText[i].Commit();
        }
    }
}
