using UnityEngine;

/// <summary>
/// The player's walking smoke: emits fRateMove particles a second while the player moves on the
/// ground plane, none while it stands. Scripted walks disable it and set the rate themselves.
/// </summary>
public class SmokeParticle : MonoBehaviour
{
    [Header("Player")]
    public Transform tPlayer;

    [Header("Smoke")]
    public ParticleSystem pSmokeWalk;
    public float fRateMove;

    Vector3 vLastPosition;

    void Start()
    {
        tPlayer = GameObject.FindWithTag("Player").transform;
        vLastPosition = tPlayer.position;
    }

    void Update()
    {
        Vector3 vStep = tPlayer.position - vLastPosition;
        vStep.y = 0;
        vLastPosition = tPlayer.position;

        var emission = pSmokeWalk.emission;
        emission.rateOverTime = vStep.magnitude > 0.001f ? fRateMove : 0f;
    }
}
