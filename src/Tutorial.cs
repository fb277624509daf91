using UnityEngine;

/// <summary>
/// Tutorial pages: while isTutorialOut, page iPage shows and a click on its next button turns the
/// page. Past the last page (iPage == iPageAmount) isTutorialOut clears and the last page stays
/// shown until the scene hides the tutorial.
/// </summary>
public class Tutorial : MonoBehaviour
{
    [Header("GUI Component")]
    public Camera cCamGUI;
    private RaycastHit rHit;
    private Ray rRay;

    [Header("Tutorial")]
    public bool isTutorialOut;
    public int iPage;

    [Header("Pages (AUTOMATIC SET UP of iPageAmount)")]
    public int iPageAmount;
    public GameObject[] goPage;
    public GameObject[] goNextButton;

    void Awake()
    {
        iPageAmount = goPage.Length;
    }

    void Update()
    {
        if (!isTutorialOut)
        {
            return;
        }

        rRay = cCamGUI.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(rRay, out rHit, 100f))
            {
                if (rHit.collider.gameObject == goNextButton[iPage])
                {
                    iPage++;
                }
            }
        }

        if (iPage == iPageAmount)
        {
            isTutorialOut = false;
            return;
        }

        for (int i = 0; i < goPage.Length; i++)
        {
            goPage[i].SetActive(i == iPage);
        }
    }
}
