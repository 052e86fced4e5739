// Stand-in for Unity's UI package (UnityEngine.UI): only the members that the scripts, example/ and tests/ call; nothing is drawn.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class Image : MonoBehaviour
    {
        public Color color;
    }
}
