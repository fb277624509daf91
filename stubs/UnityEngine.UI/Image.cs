// Stand-in for Unity UI's Image (UnityEngine.UI): keeps whether it shows and its colour.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}
