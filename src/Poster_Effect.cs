/*
 * Plays a two-layer poster burst. Both layers scale toward fixed targets through a Slerp whose
 * time keeps growing, and both fade in while layer 2 is below scale 1. After that, layer 2 fades
 * out, layer 1 is hidden once it reaches scale 1, and the whole object is destroyed when layer 2
 * reaches scale 1.3.
 */
using UnityEngine;

public class Poster_Effect : MonoBehaviour
{
    [Header("poster transform")]
    public Transform tPosterFx01;
    public Transform tPosterFx02;

    [Header("poster size")]
    private Vector3 vPosterFX01;
    private Vector3 vPosterFX02;

    [Header("time to scale")]
    public float fTimeAmountFX01;
    public float fTimeAmountFX02;
    private float fTimeFX01;
    private float fTimeFX02;

    [Header("poster sprite")]
    public tk2dSprite tk2dPosterFx01;
    public tk2dSprite tk2dPosterFx02;

    [Header("time to alpha")]
    public float fFadeAmount;
    private float fFadeTime;
    private int iDoOnce;

    // Use this for initialization
    void Start()
    {
        vPosterFX01 = new Vector3(1f, 1f, 1f);
        // Layer 2 aims past layer 1's target: its fade-out begins once it passes 1, and the object
        // is destroyed at 1.3.
        vPosterFX02 = new Vector3(1.3f, 1.3f, 1.3f);
    }

    // Update is called once per frame
    void Update()
    {
        if (tPosterFx02.localScale.x < 1)
        {
            // Mathf.Lerp clamps its time, so alpha rises from 0 to 1 over 1/fFadeAmount seconds,
            // e.g. 0.5 s when fFadeAmount is 2.
            fFadeTime += Time.deltaTime * fFadeAmount;

            Color cPosterFx01 = tk2dPosterFx01.GetComponent<tk2dSprite>().color;
            cPosterFx01.a = Mathf.Lerp(0, 1, fFadeTime);
            tk2dPosterFx01.GetComponent<tk2dSprite>().color = cPosterFx01;

            Color cPosterFx02 = tk2dPosterFx02.GetComponent<tk2dSprite>().color;
            cPosterFx02.a = Mathf.Lerp(0, 1, fFadeTime);
            tk2dPosterFx02.GetComponent<tk2dSprite>().color = cPosterFx02;
        }

        else
        {
            // The fade-out starts its own timer when layer 2 first reaches scale 1.
            if (iDoOnce == 0)
            {
                fFadeTime = 0;
                iDoOnce++;
            }
            fFadeTime += Time.deltaTime * fFadeAmount;

            Color cPosterFx02 = tk2dPosterFx02.GetComponent<tk2dSprite>().color;
            cPosterFx02.a = Mathf.Lerp(1, 0, fFadeTime);
            tk2dPosterFx02.GetComponent<tk2dSprite>().color = cPosterFx02;

            // Slerp clamps its time at 1, so the scale snaps to the target once fTimeFX02 passes
            // 1, which makes this reachable; Unity's Vector3 equality also allows a tiny
            // tolerance.
            if (tPosterFx02.localScale == vPosterFX02)
            {
                Destroy(gameObject);
            }
        }


        if (tPosterFx01.localScale.x < 1)
        {
            // The interpolation time grows every frame, so the scale closes in on 1 and reaches it
            // exactly once fTimeFX01 reaches 1.
            fTimeFX01 += Time.deltaTime * fTimeAmountFX01;
            tPosterFx01.localScale = Vector3.Slerp(tPosterFx01.localScale, vPosterFX01, fTimeFX01);
        }
        else
        {
            tPosterFx01.gameObject.SetActive(false);
        }

        fTimeFX02 += Time.deltaTime * fTimeAmountFX02;
        tPosterFx02.localScale = Vector3.Slerp(tPosterFx02.localScale, vPosterFX02, fTimeFX02);
    }

}
