using UnityEngine;

/// <summary>
/// One hint per objective; only the hint at targetNumber shows. The scene manager raises
/// targetNumber as each objective is met.
/// </summary>
public class HintManager : MonoBehaviour
{
    public static HintManager instance;

    [Header("Objective")]
    public int targetNumber;

    [Header("Hints")]
    public GameObject[] goHint;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        for (int i = 0; i < goHint.Length; i++)
        {
            goHint[i].SetActive(i == targetNumber);
        }
    }
}
