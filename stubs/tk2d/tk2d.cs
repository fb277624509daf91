// Small working replacement of 2D Toolkit's sprite and text components (tk2dSprite,
// tk2dTextMesh): they keep their colour and text; Commit publishes the text as shown.
using UnityEngine;

public class tk2dSprite : Behaviour
{
    public Color color = Color.white;
}

public class tk2dTextMesh : Behaviour
{
    public string text = "";

    // The text last committed, as the mesh would show it.
    public string shownText { get; private set; }

    public void Commit() { shownText = text; }
}
