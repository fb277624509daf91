/*
 * Keeps the progress of three save slots in one object that survives scene loads, and converts
 * between chapter numbers, scene names and checkpoint labels. On Start it loads each slot's
 * chapter, checkpoint, play time and highest scene through AccountsManager, then rebuilds scene
 * names and chapter numbers from the stored labels. Callers such as ProfileValueSetter first set
 * the shared chapterNumber, sceneName and totalPlayTime. They then call writeToProfileManager to
 * copy these into the slot chosen by userAccount, and writeToPersistent to store that slot. The
 * private helpers both read and write chapterNumber and sceneName, so their call order matters.
 */
using UnityEngine;

public class ProfileManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first ProfileManager to wake; other scripts reach the slots through it.
    /// </summary>
    public static ProfileManager instance = null;
    public bool isTimerOn;

    public string chapterName;
    public string checkPointName;
    /// <summary>
    /// The current session's scene. getCheckPointName reads it to find the slot's checkpoint, and
    /// getSceneName overwrites it when a stored checkpoint is turned back into a scene; the last
    /// slot that matches decides the final value.
    /// </summary>
    public string sceneName;

    /// <summary>
    /// Running play time in seconds, advanced each frame by ProfileValueSetter;
    /// writeToProfileManager copies it into the selected slot's playTime.
    /// </summary>
    public float totalPlayTime;

    /// <summary>
    /// Selects which slot writeToProfileManager and writeToPersistent touch; with Null, both leave
    /// every slot field alone.
    /// </summary>
    public enum UserAccount
    {
        Null,
        Account01,
        Account02,
        Account03
    }

    public UserAccount userAccount;

    /// <summary>
    /// Each slot has the same seven fields. sceneNum is the index 0 to 3 of the four Chapter1
    /// scenes, or -1 for the new-game cutscene, and highestSceneNum is the largest sceneNum
    /// reached, held as a float.
    /// </summary>
    [Header("USER ACCOUNT 1")]
    public int user01_chapterNum;
    public string user01_chapterName;
    public string user01_checkPointName;
    public string user01_sceneName;
    public int user01_sceneNum;
    public float user01_highestSceneNum;
    public float user01_playTime;

    [Header("USER ACCOUNT 2")]
    public int user02_chapterNum;
    public string user02_chapterName;
    public string user02_checkPointName;
    public string user02_sceneName;
    public int user02_sceneNum;
    public float user02_highestSceneNum;
    public float user02_playTime;

    [Header("USER ACCOUNT 3")]
    public int user03_chapterNum;
    public string user03_chapterName;
    public string user03_checkPointName;
    public string user03_sceneName;
    public int user03_sceneNum;
    public float user03_highestSceneNum;
    public float user03_playTime;

    /// <summary>
    /// Shared chapter number, used as the input of getChapterName and the output of getChapterNum;
    /// -1 pairs with the label "----".
    /// </summary>
    public int chapterNumber = -1;
    public int sceneNumber = -1;

    void Awake()
    {
        // The first instance is kept across scene loads, and any later copy destroys its own
        // GameObject, so the loaded slot data lives in one place.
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

    // Start is called before the first frame update
    void Start()
    {
        // readFromPersistent needs AccountsManager.instance to be non-null at this point, or the
        // first getValue call throws.
        readFromPersistent();
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// Builds the display name of the selected slot's chapter from chapterNumber, e.g. 3 gives
    /// "Chapter 3". 0 gives "Prologue", and a user outside 1 to 3 changes nothing.
    /// </summary>
    void getChapterName(int user)
    {
        switch (user)
        {
            case 1:
                switch (chapterNumber)
                {
                    // -1 gives the "----" label, which getChapterNum maps back to -1.
                    case -1:
                        user01_chapterName = "----";
                        break;

                    case 0:
                        user01_chapterName = "Prologue";
                        break;
                    default:
                        // Any other number, including ones above 6 or below -1, gives "Chapter N",
                        // but getChapterNum maps back only 1 to 6.
                        user01_chapterName = ("Chapter " + chapterNumber);
                        break;
                }

                break;
            case 2:

                switch (chapterNumber)
                {
                    case -1:
                        user02_chapterName = "----";
                        break;

                    case 0:
                        user02_chapterName = "Prologue";
                        break;
                    default:
                        user02_chapterName = ("Chapter " + chapterNumber);
                        break;
                }
                break;

            case 3:
                switch (chapterNumber)
                {
                    case -1:
                        user03_chapterName = "----";
                        break;

                    case 0:
                        user03_chapterName = "Prologue";
                        break;
                    default:
                        user03_chapterName = ("Chapter " + chapterNumber);
                        break;
                }

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Maps the shared sceneName to the slot's sceneNum and checkpoint label for the four Chapter1
    /// scenes, then raises the slot's highest scene if the new sceneNum exceeds it. A sceneName
    /// outside those four leaves sceneNum and the label unchanged, so the highest check then reuses
    /// the slot's previous sceneNum. This table is the inverse of the one in getSceneName, so a new
    /// scene must be added to both, for every slot.
    /// </summary>
    void getCheckPointName(int user)
    {
        switch (user)
        {
            case 1:
                // These ifs are not chained with else, but each compares against a different name,
                // so at most one of them matches.
                if (sceneName == "Chapter1_01_TokDalangStore")
                {
                    user01_sceneNum = 0;
                    user01_checkPointName = ("Tok Dalang's Store");
                }

                if (sceneName == "Chapter1_02_AtokTreasureChest")
                {
                    user01_sceneNum = 1;
                    user01_checkPointName = ("What's that noise?");
                }

                if (sceneName == "Chapter1_03_Portal")
                {
                    user01_sceneNum = 2;
                    user01_checkPointName = ("Unknown Location");
                }

                if (sceneName == "Chapter1_04_Inderaloka")
                {
                    user01_sceneNum = 3;
                    user01_checkPointName = ("Stranger in the woods");
                }
                break;

            case 2:
                if (sceneName == "Chapter1_01_TokDalangStore")
                {
                    user02_sceneNum = 0;
                    user02_checkPointName = ("Tok Dalang's Store");
                }

                if (sceneName == "Chapter1_02_AtokTreasureChest")
                {
                    user02_sceneNum = 1;
                    user02_checkPointName = ("What's that noise?");
                }

                if (sceneName == "Chapter1_03_Portal")
                {
                    user02_sceneNum = 2;
                    user02_checkPointName = ("Unknown Location");
                }

                if (sceneName == "Chapter1_04_Inderaloka")
                {
                    user02_sceneNum = 3;
                    user02_checkPointName = ("Stranger in the woods");
                }
                break;

            case 3:
                if (sceneName == "Chapter1_01_TokDalangStore")
                {
                    user03_sceneNum = 0;
                    user03_checkPointName = ("Tok Dalang's Store");
                }

                if (sceneName == "Chapter1_02_AtokTreasureChest")
                {
                    user03_sceneNum = 1;
                    user03_checkPointName = ("What's that noise?");
                }

                if (sceneName == "Chapter1_03_Portal")
                {
                    user03_sceneNum = 2;
                    user03_checkPointName = ("Unknown Location");
                }

                if (sceneName == "Chapter1_04_Inderaloka")
                {
                    user03_sceneNum = 3;
                    user03_checkPointName = ("Stranger in the woods");
                }
                break;

            default:
                break;
        }
        // highestSceneNum only grows. With highest 1, entering Chapter1_03_Portal sets sceneNum 2
        // and highest 2, and a later visit to the first scene (sceneNum 0) leaves it at 2. The int
        // sceneNum is widened to float for the comparison.
        switch (user)
        {
            case 1:
                if (user01_highestSceneNum < user01_sceneNum)
                {
                    user01_highestSceneNum = user01_sceneNum;
                    Debug.Log("Updated highest Scene! User01 Highest Scene now = " + user01_highestSceneNum);
                } else
                {
                    Debug.Log("User01 Highest Scene unchanged @ " + user01_highestSceneNum);
                }
                break;

            case 2:
                if (user02_highestSceneNum < user02_sceneNum)
                {
                    user02_highestSceneNum = user02_sceneNum;
                    Debug.Log("Updated highest Scene! User02 Highest Scene now = " + user02_highestSceneNum);
                } else
                {
                    Debug.Log("User02 Highest Scene unchanged @ " + user02_highestSceneNum);
                }
                break;

            case 3:
                if (user03_highestSceneNum < user03_sceneNum)
                {
                    user03_highestSceneNum = user03_sceneNum;
                    Debug.Log("Updated highest Scene! User03 Highest Scene now = " + user03_highestSceneNum);
                } else
                {
                    Debug.Log("User03 Highest Scene unchanged @ " + user03_highestSceneNum);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Turns the slot's stored chapter label back into a number and writes it to both the shared
    /// chapterNumber and the slot's chapterNum. "----" gives -1, "Prologue" gives 0, and "Chapter
    /// 1" to "Chapter 6" give 1 to 6. Any other label, such as "Chapter 7" or null, leaves both
    /// values as they were.
    /// </summary>
    void getChapterNum(int user)
    {
        switch (user)
        {
            case 1:
                if (user01_chapterName == "----")
                {
                    chapterNumber = -1;
                    user01_chapterNum = -1;
                    return;
                }

                if (user01_chapterName == "Prologue")
                {
                    chapterNumber = 0;
                    user01_chapterNum = 0;
                    return;
                }
                    
                else
                {
                    // Only 1 to 6 are tried; for example, "Chapter 4" matches at i = 4 and sets
                    // both values to 4.
                    for(int i = 1; i<7; i++)
                    {
                        if (user01_chapterName == ("Chapter " + i))
                        {
                            chapterNumber = i;
                            user01_chapterNum = i;
                        }
                    }
                }
                break;

            case 2:
                if (user02_chapterName == "----")
                {
                    chapterNumber = -1;
                    user02_chapterNum = -1;
                    return;
                }

                if (user02_chapterName == "Prologue")
                {
                    chapterNumber = 0;
                    user02_chapterNum = 0;
                    return;
                }

                else
                {
                    for (int i = 1; i < 7; i++)
                    {
                        if (user02_chapterName == ("Chapter " + i))
                        {
                            chapterNumber = i;
                            user02_chapterNum = i;
                        }
                    }
                }
                break;

            case 3:
                if (user03_chapterName == "----")
                {
                    chapterNumber = -1;
                    user03_chapterNum = -1;
                    return;
                }

                if (user03_chapterName == "Prologue")
                {
                    chapterNumber = 0;
                    user03_chapterNum = 0;
                    return;
                }

                else
                {
                    for (int i = 1; i < 7; i++)
                    {
                        if (user03_chapterName == ("Chapter " + i))
                        {
                            chapterNumber = i;
                            user03_chapterNum = i;
                        }
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Inverse of getCheckPointName, used while loading. It turns the slot's checkpoint label into
    /// its sceneNum and scene name, and also sets the shared sceneName. The whole mapping runs only
    /// when the slot's sceneNum, still holding its value from before this call, is at most
    /// highestSceneNum; otherwise nothing changes. For example, "Unknown Location" gives sceneNum 2
    /// and "Chapter1_03_Portal".
    /// </summary>
    void getSceneName(int user)
    {
        switch (user)
        {
            case 1:

            if (user01_sceneNum <= user01_highestSceneNum)
            {
                    if(user01_checkPointName == "New Game")         //For pressing New game when game is running
                    {
                        // -1 is below every scene index, so when this cutscene's name reaches
                        // getCheckPointName, which does not map it, the highest check there leaves
                        // highestSceneNum as it was.
                        user01_sceneNum = -1;
                        user01_sceneName = "00_CutSceneManager";
                        sceneName = "00_CutSceneManager";
                    }

                if (user01_checkPointName == "Tok Dalang's Store")
                {
                    user01_sceneNum = 0;
                    user01_sceneName = "Chapter1_01_TokDalangStore";
                    sceneName = "Chapter1_01_TokDalangStore";
                }

                if (user01_checkPointName == "What's that noise?")
                {
                    user01_sceneNum = 1;
                    user01_sceneName = "Chapter1_02_AtokTreasureChest";
                    sceneName = "Chapter1_02_AtokTreasureChest";
                }

                if (user01_checkPointName == "Unknown Location")
                {
                    user01_sceneNum = 2;
                    user01_sceneName = "Chapter1_03_Portal";
                    sceneName = "Chapter1_03_Portal";
                }

                if (user01_checkPointName == "Stranger in the woods")
                {
                    user01_sceneNum = 3;
                    user01_sceneName = "Chapter1_04_Inderaloka";
                    sceneName = "Chapter1_04_Inderaloka";
                }

            }
                break;

            case 2:        
                if (user02_sceneNum <= user02_highestSceneNum)
                {
                        if (user02_checkPointName == "New Game")         //For pressing New game when game is running
                        {
                            user02_sceneNum = -1;
                            user02_sceneName = "00_CutSceneManager";
                            sceneName = "00_CutSceneManager";
                        }

                        if (user02_checkPointName == "Tok Dalang's Store")
                    {
                        user02_sceneNum = 0;
                        user02_sceneName = "Chapter1_01_TokDalangStore";
                        sceneName = "Chapter1_01_TokDalangStore";
                    }

                    if (user02_checkPointName == "What's that noise?")
                    {
                        user02_sceneNum = 1;
                        user02_sceneName = "Chapter1_02_AtokTreasureChest";
                        sceneName = "Chapter1_02_AtokTreasureChest";
                    }

                    if (user02_checkPointName == "Unknown Location")
                    {
                        user02_sceneNum = 2;
                        user02_sceneName = "Chapter1_03_Portal";
                        sceneName = "Chapter1_03_Portal";
                    }

                    if (user02_checkPointName == "Stranger in the woods")
                    {
                        user02_sceneNum = 3;
                        user02_sceneName = "Chapter1_04_Inderaloka";
                        sceneName = "Chapter1_04_Inderaloka";
                    }

                }
                    break;

            case 3:
            if (user03_sceneNum <= user03_highestSceneNum)
            {
                        if (user03_checkPointName == "New Game")         //For pressing New game when game is running
                        {
                            user03_sceneNum = -1;
                            user03_sceneName = "00_CutSceneManager";
                            sceneName = "00_CutSceneManager";
                        }

                        if (user03_checkPointName == "Tok Dalang's Store")
                    {
                        user03_sceneNum = 0;
                        user03_sceneName = "Chapter1_01_TokDalangStore";
                        sceneName = "Chapter1_01_TokDalangStore";
                    }

                    if (user03_checkPointName == "What's that noise?")
                    {
                        user03_sceneNum = 1;
                        user03_sceneName = "Chapter1_02_AtokTreasureChest";
                        sceneName = "Chapter1_02_AtokTreasureChest";
                    }

                    if (user03_checkPointName == "Unknown Location")
                    {
                        user03_sceneNum = 2;
                        user03_sceneName = "Chapter1_03_Portal";
                        sceneName = "Chapter1_03_Portal";
                    }

                    if (user03_checkPointName == "Stranger in the woods")
                    {
                        user03_sceneNum = 3;
                        user03_sceneName = "Chapter1_04_Inderaloka";
                        sceneName = "Chapter1_04_Inderaloka";
                    }

                }
                    break;

            default:
                break;
        }


    }

    /// <summary>
    /// Copies the session into the selected slot. getChapterName must run before getChapterNum,
    /// which reads back the label just written: chapterNumber 2 becomes "Chapter 2", which then
    /// sets the slot's chapterNum to 2. getCheckPointName relies on the caller having set sceneName
    /// first.
    /// </summary>
    public void writeToProfileManager()
    {
        switch (userAccount) 
        {
            case (UserAccount.Account01):
                getChapterName(1);
                getCheckPointName(1);
                getChapterNum(1);
                user01_playTime = totalPlayTime;
                break;

            case (UserAccount.Account02):
                getChapterName(2);
                getCheckPointName(2);
                getChapterNum(2);
                user02_playTime = totalPlayTime;
                break;

            case (UserAccount.Account03):
                getChapterName(3);
                getCheckPointName(3);
                getChapterNum(3);
                user03_playTime = totalPlayTime;
                break;

            case (UserAccount.Null):
                break;
        }
    }

    /// <summary>
    /// Reads the four stored values of all three slots with getValue(key, slot, 0), using the same
    /// keys that writeToPersistent writes. The Time and Highest values must parse as floats, or
    /// float.Parse throws. getSceneName runs for slots 1 to 3 before getChapterNum does, so the
    /// shared sceneName and chapterNumber end with the values of the last slot that matched.
    /// </summary>
    void readFromPersistent()
    {
        user01_chapterName = AccountsManager.instance.getValue("Chapter", 1, 0);
        user02_chapterName = AccountsManager.instance.getValue("Chapter", 2, 0);
        user03_chapterName = AccountsManager.instance.getValue("Chapter", 3, 0);

        user01_checkPointName = AccountsManager.instance.getValue("Checkpoint", 1, 0);
        user02_checkPointName = AccountsManager.instance.getValue("Checkpoint", 2, 0);
        user03_checkPointName = AccountsManager.instance.getValue("Checkpoint", 3, 0);

        user01_playTime = float.Parse(AccountsManager.instance.getValue("Time", 1, 0));
        user02_playTime = float.Parse(AccountsManager.instance.getValue("Time", 2, 0));
        user03_playTime = float.Parse(AccountsManager.instance.getValue("Time", 3, 0));

        user01_highestSceneNum = float.Parse(AccountsManager.instance.getValue("Highest", 1, 0));
        user02_highestSceneNum = float.Parse(AccountsManager.instance.getValue("Highest", 2, 0));
        user03_highestSceneNum = float.Parse(AccountsManager.instance.getValue("Highest", 3, 0));

        getSceneName(1);
        getSceneName(2);
        getSceneName(3);

        getChapterNum(1);
        getChapterNum(2);
        getChapterNum(3);

        Debug.Log("DONE READ FROM PERSISTENT");
    }

    /// <summary>
    /// Stores the selected slot's chapter label, checkpoint label, play time and highest scene as
    /// strings, under the keys that readFromPersistent reads back. It then calls UpdateText, which
    /// runs even when userAccount is Null. Call it after writeToProfileManager so the slot fields
    /// hold the current session.
    /// </summary>
    public void writeToPersistent()
    {
        switch (userAccount)
        {
            case (UserAccount.Account01):
                AccountsManager.instance.changeValue("Chapter", user01_chapterName,0);
                AccountsManager.instance.changeValue("Checkpoint", user01_checkPointName,0);
                AccountsManager.instance.changeValue("Time", user01_playTime.ToString(),0);
                AccountsManager.instance.changeValue("Highest", user01_highestSceneNum.ToString(),0);
                Debug.Log("Checkpoint Name = " + user01_checkPointName);
                break;

            case (UserAccount.Account02):
                AccountsManager.instance.changeValue("Chapter", user02_chapterName,0);
                AccountsManager.instance.changeValue("Checkpoint", user02_checkPointName,0);
                AccountsManager.instance.changeValue("Time", user02_playTime.ToString(),0);
                AccountsManager.instance.changeValue("Highest", user02_highestSceneNum.ToString(),0);
                break;

            case (UserAccount.Account03):
                AccountsManager.instance.changeValue("Chapter", user03_chapterName,0);
                AccountsManager.instance.changeValue("Checkpoint", user03_checkPointName,0);
                AccountsManager.instance.changeValue("Time", user03_playTime.ToString(),0);
                AccountsManager.instance.changeValue("Highest", user03_highestSceneNum.ToString(),0);
                break;

            default:
                break;
        }
        AccountsManager.instance.UpdateText();

    }
}
