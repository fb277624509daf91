using UnityEngine;

/// <summary>
/// The box pushed off the ledge. 0 on land; entering the water's trigger makes it fall (1) until
/// it is fSinkDepth under the water line, then it comes back up (2) and floats at the water line
/// (3), where it stays.
/// </summary>
public class BoxFallFloat : MonoBehaviour
{
    [Header("Switch")]
    public int iBoxFallSwitch;

    [Header("Game Object Tag")]
    public string sTriggerName; // the water's tag

    [Header("Water")]
    public float fWaterLine;
    public float fSinkDepth;

    [Header("Speed")]
    public float fFallSpeed;
    public float fFloatSpeed;

    void Update()
    {
        switch (iBoxFallSwitch)
        {
            case 1:
                transform.position += Vector3.down * fFallSpeed * Time.deltaTime;
                if (transform.position.y <= fWaterLine - fSinkDepth)
                {
                    iBoxFallSwitch++;
                }
                break;

            case 2:
                transform.position += Vector3.up * fFloatSpeed * Time.deltaTime;
                if (transform.position.y >= fWaterLine)
                {
                    transform.position = new Vector3(transform.position.x, fWaterLine, transform.position.z);
                    iBoxFallSwitch++;
                }
                break;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == sTriggerName && iBoxFallSwitch == 0)
        {
            iBoxFallSwitch = 1;
        }
    }
}
