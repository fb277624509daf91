using UnityEngine;

public class ScrollingBackground : MonoBehaviour
{
    public float scrollX;
    public float scrollY;

    Renderer objectrenderer;

    // Start is called before the first frame update
    void Start()
    {
        objectrenderer = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Time.time grows without bound, so the offset keeps rising; the texture needs to repeat
        // (wrap) for the scroll to continue.
        float finalX = Time.time * scrollX;
        float finalY = Time.time * scrollY;

        objectrenderer.material.mainTextureOffset = new Vector2(finalX, finalY);

    }
}
