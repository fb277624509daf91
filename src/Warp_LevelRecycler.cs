/*
 * Recycles the looping tunnel: when a ring or obstacle enters this trigger, it is moved to a
 * stored position, so the first thirteen entries of each array keep repeating. Object i goes to
 * the position slot at index i-1, and object 0 goes to slot 12, so the objects chain behind one
 * another in a loop. Each recycled ring adds one to iAmount. WorldCurver compares iAmount with its
 * change amount to start a curve change and then sets it back to 0.
 */
using UnityEngine;

public class Warp_LevelRecycler : MonoBehaviour {

	//Vor-Ring Array
	[Header ("WarpRing")]
	public GameObject[] tRing;
	/// <summary>
	/// Indexes 0 to 12 are read, matched by index with tRing.
	/// </summary>
	public Transform[] tRingPos;

	//Vor-Obsticle Array
	[Header ("WarpObsticles")]
	public GameObject[] goObsticle;
	/// <summary>
	/// Indexes 0 to 12 are read, alongside goObsticle.
	/// </summary>
	public Transform[] tObsticlePos;

	//Amount
	[Header ("WarpObsticle cycle amount")]
	public int iAmount;



	/// <summary>
	/// Matching is by name, so each ring and each obstacle needs its own name. For example, a
	/// collider with the same name as tRing[3] is moved to tRingPos[2].
	/// </summary>
	void OnTriggerEnter (Collider col)
	{


		//Recycle Ring
		if (col.tag == "warp_vortexRings") {
			if (col.name == tRing [0].name) {
				tRing [0].transform.position = tRingPos [12].position;
				iAmount += 1;
			}

			if (col.name == tRing [1].name) {
				tRing [1].transform.position = tRingPos [0].position;
				iAmount += 1;
			}

			if (col.name == tRing [2].name) {
				tRing [2].transform.position = tRingPos [1].position;
				iAmount += 1;
			}

			if (col.name == tRing [3].name) {
				tRing [3].transform.position = tRingPos [2].position;
				iAmount += 1;
			}

			if (col.name == tRing [4].name) {
				tRing [4].transform.position = tRingPos [3].position;
				iAmount += 1;
			}

			if (col.name == tRing [5].name) {
				tRing [5].transform.position = tRingPos [4].position;
				iAmount += 1;
			}

			if (col.name == tRing [6].name) {
				tRing [6].transform.position = tRingPos [5].position;
				iAmount += 1;
			}

			if (col.name == tRing [7].name) {
				tRing [7].transform.position = tRingPos [6].position;
				iAmount += 1;
			}

			if (col.name == tRing [8].name) {
				tRing [8].transform.position = tRingPos [7].position;
				iAmount += 1;
			}

			if (col.name == tRing [9].name) {
				tRing [9].transform.position = tRingPos [8].position;
				iAmount += 1;
			}

			if (col.name == tRing [10].name) {
				tRing [10].transform.position = tRingPos [9].position;
				iAmount += 1;
			}

			if (col.name == tRing [11].name) {
				tRing [11].transform.position = tRingPos [10].position;
				iAmount += 1;
			}

			if (col.name == tRing [12].name) {
				tRing [12].transform.position = tRingPos [11].position;
				iAmount += 1;
			}

		}


		//Recycle obsticle

		if(col.tag == "warp_vortexObstacle")
		{
			// Obstacles use the same index shift as the rings but do not add to iAmount, so only
			// rings count toward curve changes.
			if (col.name == goObsticle [0].name) {
				goObsticle [0].transform.position = tObsticlePos [12].position;
			}

			if (col.name == goObsticle [1].name) {
				goObsticle [1].transform.position = tObsticlePos [0].position;
			}

			if (col.name == goObsticle [2].name) {
				goObsticle [2].transform.position = tObsticlePos [1].position;
			}

			if (col.name == goObsticle [3].name) {
				goObsticle [3].transform.position = tObsticlePos [2].position;
			}

			if (col.name == goObsticle [4].name) {
				goObsticle [4].transform.position = tObsticlePos [3].position;
			}

			if (col.name == goObsticle [5].name) {
				goObsticle [5].transform.position = tObsticlePos [4].position;
			}

			if (col.name == goObsticle [6].name) {
				goObsticle [6].transform.position = tObsticlePos [5].position;
			}

			if (col.name == goObsticle [7].name) {
				goObsticle [7].transform.position = tObsticlePos [6].position;
			}

			if (col.name == goObsticle [8].name) {
				goObsticle [8].transform.position = tObsticlePos [7].position;
			}

			if (col.name == goObsticle [9].name) {
				goObsticle [9].transform.position = tObsticlePos [8].position;
			}

			if (col.name == goObsticle [10].name) {
				goObsticle [10].transform.position = tObsticlePos [9].position;
			}

			if (col.name == goObsticle [11].name) {
				goObsticle [11].transform.position = tObsticlePos [10].position;
			}

			if (col.name == goObsticle [12].name) {
				goObsticle [12].transform.position = tObsticlePos [11].position;
			}

		}


	}
}
