using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// One GameManager per scene, reached through instance; the others read stopMoving and
/// startEndSequence from it every frame.
/// </summary>
public class GameManager : MonoBehaviour {

	//A single instance of the Game Manager
	public static GameManager instance = null;

	//A easy way to know when to start the end sequence
	public bool startEndSequence;

	//Stop Everything from moving
	public bool stopMoving;

	//Restart the Game
	public bool restartGame;

	//Reset the Game
	public bool canRestart;

	//Reset Game
	[Header ("Reset Game")]
	public specialWarpController controller;

	//Do every Checkpoint only once
	int doOnce = 0;


	// Use this for initialization
	void Start () {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Only the duplicate object is destroyed, so the first manager keeps ownership of the
            // flags.
            Destroy(this.gameObject);
        }

		// Needs an object tagged "Player" with a specialWarpController, or the reset at flyOff
		// fails.
		controller = GameObject.FindGameObjectWithTag ("Player").GetComponent<specialWarpController> ();
	}
	
	// Update is called once per frame
	void Update () {
		checkWhenToReset ();
		resetGame ();
	}

	void checkWhenToReset()
	{
		if (stopMoving && canRestart) {
			// Restart is only accepted while everything is stopped and canRestart has been set.
			if (Input.GetKeyDown (KeyCode.Space ) || CrossPlatformInputManager.GetButtonUp ("Jump")) {
				restartGame = true;
			}
		}
	}

	void resetGame()
	{
		if (restartGame) {
			Debug.Log ("RESET GAME");
            // doOnce goes back to zero in the same block, so this guard never blocks a later
            // reset.
            if (doOnce < 1)
            {
                restartGame = false;
                canRestart = false;
                doOnce += 1;
                stopMoving = false;
                controller.flyOff = false;
                // Unused assets are unloaded as part of every reset, not only at scene load.
                Resources.UnloadUnusedAssets();
                doOnce = 0;
            }
        }
	}

}
