/*
 * Records progress when its scene starts and again when the application is paused. It pushes its
 * own chapter number and name and the active scene's name into ProfileManager, then calls
 * writeToProfileManager before writeToPersistent, so the slot is updated before it is stored. Each
 * frame it adds Time.deltaTime to a local timer seeded from totalPlayTime and mirrors the result
 * back, so play time carries over between scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ProfileValueSetter : MonoBehaviour
{
    public int localChapterNum;
    public string localChapterName;
    public string localCheckPointName;
    public string localSceneName;
    public float localPlayerTimer;

    Scene thisScene;

    public bool isPaused;

    // Start is called before the first frame update
    void Start()
    {
        localPlayerTimer = ProfileManager.instance.totalPlayTime;
        thisScene = SceneManager.GetActiveScene();
        localSceneName = thisScene.name;

        ProfileManager.instance.chapterNumber = localChapterNum;
        ProfileManager.instance.chapterName = localChapterName;
        ProfileManager.instance.sceneName = localSceneName;

        ProfileManager.instance.writeToProfileManager();
        ProfileManager.instance.writeToPersistent();

    }

    // Update is called once per frame
    void Update()
    {
        // deltaTime is scaled time, so a timeScale of 0 stops the count.
        localPlayerTimer += Time.deltaTime;
        ProfileManager.instance.totalPlayTime = localPlayerTimer;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Debug.Log("Application is paused");

            localPlayerTimer = ProfileManager.instance.totalPlayTime;
            thisScene = SceneManager.GetActiveScene();
            localSceneName = thisScene.name;

            ProfileManager.instance.chapterNumber = localChapterNum;
            ProfileManager.instance.chapterName = localChapterName;
            ProfileManager.instance.sceneName = localSceneName;

            ProfileManager.instance.writeToProfileManager();
            ProfileManager.instance.writeToPersistent();
        }
        else
        {
            Debug.Log("Resumed");
        }
    }
}
