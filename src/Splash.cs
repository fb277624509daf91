/*
 * Destroys its own object when AnimationFinish receives 1.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
    public void AnimationFinish(int iDestroy)
    {
        if (iDestroy == 1)
        {
            Destroy(gameObject);
        }
    }
}
