/*
 * When the player enters a trigger whose own tag equals sTriggerName, this moves tCharPos to the
 * position and rotation of tPos and puts tDailogBox at the same position.
 */
using UnityEngine;

public class TriggerPosSideChar : MonoBehaviour {

	public string sTriggerName;
	public Transform tCharPos;
	public Transform tDailogBox;
	public Transform tPos;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && this.gameObject.tag == sTriggerName)
		{
			tCharPos.position = new Vector3 (tPos.position.x, tPos.position.y, tPos.position.z);
			tCharPos.rotation = new Quaternion (tPos.rotation.x, tPos.rotation.y, tPos.rotation.z, tPos.rotation.w);
			tDailogBox.position = tPos.position;

		}
	}
}
