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
			// The looping tween goes on by itself, so the request is taken once.
			transform.DOMove(target.position, 0.6f).SetLoops(-1, LoopType.Yoyo);
			followNow = false;
		}
	}
}
