using UnityEngine;
using System.Collections;

/// <summary>
/// Runs in the editor too, so the shader curvature can be previewed without playing.
/// </summary>
[ExecuteInEditMode]
public class WorldCurver : MonoBehaviour {

	//Private variable so we don't have to access the parameters by name every update
	[Header ("Curve streng id shader")]
	private int m_CurveStrengthX_ID;
	private int m_CurveStrengthY_ID;
	private int m_Dist_ID;

	//Public Variables for our curvature behaviour
	[Header ("CurveStrengh X and Y")]
	[Range(-0.0006f, 0.0006f) ]
	public float curveStrengthX = 0.0f;
	[Range(-0.0006f, 0.0006f) ]
	public float curveStrengthY = 0.0f;
	public float dist;

	//Min and Max Y
	[Header ("Min and Max curve")]
	public float fMin;
	public float fMax;

	//Random Max Number
	[Header ("Random Curve Change")]
	public int iChangeAmount;
	public float iTimerAmount;
	private float fCurrentX;
	private float fCurrentY;
	private float fRandomX;
	private float fRandomY;
	private float fTimer;

	//game component
	[Header ("Game Component")]
	public LevelMover sLevelMover;
	public Warp_LevelRecycler sWarpLevel;

	void Awake(){
		// Property IDs are looked up once and reused instead of names each frame.
		m_CurveStrengthX_ID = Shader.PropertyToID ("_CurvatureX");
		m_CurveStrengthY_ID = Shader.PropertyToID ("_CurvatureY");
		m_Dist_ID = Shader.PropertyToID ("_Dist");

	}

	/// <summary>
	/// Start picks both the current curve and the first target from fMin to fMax.
	/// </summary>
	private void Start()
	{
		curveStrengthX = Random.Range (fMin, fMax);
		curveStrengthY = Random.Range (fMin, fMax);
		fCurrentX = curveStrengthX;
		fCurrentY = curveStrengthY;

		fRandomX = Random.Range (fMin, fMax);
		fRandomY = Random.Range (fMin, fMax);
	}

	private void Update()
	{
		//You can also just hardcode in the second parameter in the global values. If you're on Desktop / Console that's all that really matters
		Shader.SetGlobalFloat (m_CurveStrengthX_ID, curveStrengthX);
		Shader.SetGlobalFloat (m_CurveStrengthY_ID, curveStrengthY);
		Shader.SetGlobalFloat (m_Dist_ID, dist);

		// Starts a new WarpLevel every frame until the coroutine clears iAmount after its wait, so
		// several can overlap.
		if (!GameManager.instance.startEndSequence && sWarpLevel.iAmount >= iChangeAmount) {
			StartCoroutine (WarpLevel(iChangeAmount));
		}
	}

	IEnumerator WarpLevel(float fTime)
	{
		// fTimer grows by iTimerAmount * deltaTime per call and the curve jumps once per call, not
		// smoothly over time.
		fTimer += iTimerAmount * Time.deltaTime;
		curveStrengthX = Mathf.Lerp (fCurrentX, fRandomX, fTimer);
		curveStrengthY = Mathf.Lerp (fCurrentY, fRandomY, fTimer);
		// The wait uses iChangeAmount as seconds, e.g. 3 rings means a 3 second wait.
		yield return new WaitForSeconds (fTime);
		sWarpLevel.iAmount = 0;
		fCurrentX = curveStrengthX;
		fCurrentY = curveStrengthY;
		fRandomX = Random.Range (fMin, fMax);
		fRandomY = Random.Range (fMin, fMax);
		gameObject.transform.eulerAngles = new Vector3 (11.154f, 0f, 0f);
		fTimer = 0f;
	}
}
