/*
 * Moves the keris through three stages that start when its public flags are set. isKerisFloat
 * carries it to the first waypoint. isKerisFloatDone carries it to the second and opens a portal,
 * and the portal stage then sets isKerisDown to drop it to the third. Each stage eases the
 * transform with Lerp and ends within a distance threshold, clearing its own flag and setting the
 * next. Camera shake begins with the portal, and the last waypoint fades to black and loads the
 * cutscene scene after a real-time delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class kerisFly : MonoBehaviour {
    [Header("DoOnce")]
    int iDoOnce;

    [Header("Animator")]
    public Animator aKeris;

    [Header("Bool")]
    public bool isKerisFloat;
    public bool isKerisFloatDone;
    public bool isKerisDown;
    public bool isPortalOpen;
    public bool isCameraShake;

    [Header("Camera")]
    public Transform tCamera;
    public float fAmountShake;
    Vector3 vCameraPos;

    [Header("Keris")]
    public Transform tKeris;
    public float fSpeedAmount;
    public float fSpeedAmount2;
    public float fSpeedAmount3;

    [Header("Waypoint")]
    public Transform[] tWaypoint;

    [Header("Particle")]
    float fParticle1;
    float fParticle2;
    float fParticle3;
    public GameObject goParticleFloat;
    public GameObject goParticleCircle;
    public GameObject goParticleFloor;
    public GameObject goParticleCenter;
    public GameObject goParticleCircleFloor;

    [Header("FadeToBlack")]
    public GameObject goFadeToBlack;

    [Header("AUDIO")]
    public AudioClip impactSound;

    void Start()
    {
        iDoOnce = 0;
        isKerisFloat = false;
        isCameraShake = false;
    }
	
	void Update ()
    {
		if (isKerisFloat)
        {
            // Lerp by fSpeedAmount * deltaTime covers a fixed share of the remaining gap on each
            // frame, so the keris slows as it nears. For example, fSpeedAmount 2 at 60 frames per
            // second covers about 3.3% per frame.
            tKeris.position = Vector3.Lerp(tKeris.position, tWaypoint[0].position, fSpeedAmount * Time.deltaTime);
            tKeris.rotation = Quaternion.Lerp(tKeris.rotation, tWaypoint[0].rotation, fSpeedAmount * Time.deltaTime);
            if (Vector3.Distance(tKeris.position, tWaypoint[0].position) < 0.5f)
            {
                aKeris.SetTrigger("AnimKeris");
                isKerisFloat = false;
            }
        }

        if (isKerisFloatDone)
        {
            tKeris.position = Vector3.Lerp(tKeris.position, tWaypoint[1].position, fSpeedAmount2 * Time.deltaTime);
            if (Vector3.Distance(tKeris.position, tWaypoint[1].position) < 0.5f)
            {
                fAmountShake = 0.1f;
                // The camera position is captured here as the rest point that CamShake offsets
                // from.
                vCameraPos = tCamera.position;
                isCameraShake = true;
                isPortalOpen = true;
                isKerisFloatDone = false;
                goParticleCenter.SetActive(true);
            }
        }

        if (isPortalOpen)
        {
            // The timers are nested, so each one counts only after the one before it passes. Floor
            // particles start at 1 second, float particles 2 seconds later, and the drop begins 3
            // seconds after that, about 6 seconds in all. Over this time the shake grows from 0.1
            // to 0.5.
            fParticle1 += Time.deltaTime;
            if (fParticle1 > 1f)
            {
                fAmountShake = 0.3f;
                goParticleFloor.SetActive(true);
                goParticleCircleFloor.SetActive(true);
                fParticle2 += Time.deltaTime;
                if (fParticle2 > 2f)
                {
                    fAmountShake = 0.5f;
                    goParticleFloat.SetActive(true);
                    goParticleCircle.SetActive(true);
                    fParticle3 += Time.deltaTime;
                    if (fParticle3 > 3f)
                    {
                        isPortalOpen = false;
                        isKerisDown = true;
                    }
                }
            }
        }

        if (isKerisDown)
        {
            tKeris.position = Vector3.Lerp(tKeris.position, tWaypoint[2].position, fSpeedAmount3 * Time.deltaTime);
            // iDoOnce limits the impact sound to the first frame of the drop.
            if (iDoOnce < 1)
            {
                SoundManager.instance.PlaySound(impactSound);
                iDoOnce++;
            }
            if (Vector3.Distance(tKeris.position, tWaypoint[2].position) < 2f)
            {
                goFadeToBlack.SetActive(true);
                StartCoroutine(LoadScene("00_CutSceneManager"));
            }
        }

        CamShake();
	}

    public IEnumerator LoadScene(string sceneName)
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so the delay runs even while time is
        // paused.
        yield return new WaitForSecondsRealtime(3f);
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene(sceneName);
    }

    void CamShake()
    {
        if (isCameraShake)
        {
            // Each frame's offset is taken from where the camera stood when the shake began, so
            // the camera trembles in place instead of drifting.
            Vector2 randomPos = Random.insideUnitCircle * fAmountShake;
            tCamera.position = new Vector3(vCameraPos.x + randomPos.x, vCameraPos.y + randomPos.y, vCameraPos.z);
        }
    }
}
