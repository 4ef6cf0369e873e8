// Stand-in for Unity's UI: a text and an image that hold what they show, drawing nothing.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class Image : MonoBehaviour
    {
    }
}
