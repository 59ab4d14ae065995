// Stand-in for Unity's UI widgets (UnityEngine.UI): they hold their values and draw nothing.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0, 1); } }
    }
}
