using UnityEngine;

/// <summary>
/// Holds a single value in the inspector; nothing here reads it.
/// </summary>
public class PerVertex : MonoBehaviour {

    public float fPerVertex;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
		
	}
}
