using UnityEngine;

/// <summary>
/// Title fade: iAlpha 1 fades cColor1 in to full alpha, then iAlpha turns 2 and it fades out to
/// exactly 0. cColor1 is put on the title's sprite every frame.
/// </summary>
public class AlphaGUI : MonoBehaviour
{
    [Header("Alpha Switch")]
    public int iAlpha;

    [Header("Title")]
    public tk2dSprite tk2dTitle;
    public Color cColor1;

    [Header("Fade Speed (alpha per second)")]
    public float fAlphaSpeed = 1f;

    void Update()
    {
        switch (iAlpha)
        {
            case 1:
                cColor1.a = Mathf.MoveTowards(cColor1.a, 1f, fAlphaSpeed * Time.deltaTime);
                if (cColor1.a == 1f)
                {
                    iAlpha = 2;
                }
                break;

            case 2:
                cColor1.a = Mathf.MoveTowards(cColor1.a, 0f, fAlphaSpeed * Time.deltaTime);
                break;
        }

        tk2dTitle.color = cColor1;
    }
}
