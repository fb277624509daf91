using UnityEngine;

/// <summary>
/// Remembers across scene loads which chapter 0 cutscenes have already played.
/// </summary>
public class Chapter0CutsceneChecklist : MonoBehaviour
{
    public static bool isCutScene01Played;
}
