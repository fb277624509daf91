using UnityEngine;
using DG.Tweening;

public class FollowerScript : MonoBehaviour
{
	public Transform target;
	public bool followNow;

	void Update ()
	{
		if(followNow == true)
		{
			// Called every frame while following, so a new looping tween is started each frame on
			// top of earlier ones.
			transform.DOMove(target.position, 0.6f).SetLoops(-1, LoopType.Yoyo);
		}
	}
}
