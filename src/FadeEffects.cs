using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the screen-covering square: FadeSprite(1) takes its alpha to 0 (the scene shows),
/// FadeSprite(2) to 1 (black). The alpha lands exactly on 0 or 1, which callers compare with ==.
/// </summary>
public class FadeEffects : MonoBehaviour
{
    [Header("Fade Square")]
    public GameObject squareSprite;

    [Header("Fade Speed (alpha per second)")]
    public float fFadeSpeed = 1f;

    // Callers start a new FadeSprite every frame until the alpha arrives; only the latest one
    // moves the alpha, older ones stop, so the fade keeps one step per frame.
    int iFadeCount;

    public IEnumerator FadeSprite(int iFade)
    {
        iFadeCount++;
        int iMyFade = iFadeCount;

        float fTarget = iFade == 1 ? 0f : 1f;
        tk2dSprite sSprite = squareSprite.GetComponent<tk2dSprite>();

        while (iMyFade == iFadeCount)
        {
            Color cColor = sSprite.color;
            cColor.a = Mathf.MoveTowards(cColor.a, fTarget, fFadeSpeed * Time.deltaTime);
            sSprite.color = cColor;

            if (cColor.a == fTarget)
            {
                yield break;
            }

            yield return null;
        }
    }
}
