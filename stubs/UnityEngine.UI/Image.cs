// Stand-in for Unity UI's Image (UnityEngine.UI): keeps whether it shows.
namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}
