using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Leaves the scene without a trigger: once isSceneLoader is set, loads sLevelName.
/// </summary>
public class LoadLevelWithoutTrigger : MonoBehaviour
{
    [Header("Level Name")]
    public string sLevelName;
    public bool isSceneLoader;

    void Update()
    {
        if (isSceneLoader)
        {
            isSceneLoader = false;
            SceneManager.LoadScene(sLevelName);
        }
    }
}
