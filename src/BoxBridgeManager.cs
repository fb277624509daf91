using UnityEngine;

/// <summary>
/// Counts the bridge boxes that float; the bridge is done once all of them do. Counts only while
/// enabled (the plate and the scene manager turn it off).
/// </summary>
public class BoxBridgeManager : MonoBehaviour
{
    [Header("Puzzle")]
    public int iPuzzleNumber;
    public bool isBridgeDone;

    [Header("Box")]
    public BoxFallFloat[] sBoxFallFloat;

    void Update()
    {
        iPuzzleNumber = 0;
        for (int i = 0; i < sBoxFallFloat.Length; i++)
        {
            if (sBoxFallFloat[i].iBoxFallSwitch == 3)
            {
                iPuzzleNumber++;
            }
        }

        if (iPuzzleNumber == sBoxFallFloat.Length)
        {
            isBridgeDone = true;
        }
    }
}
