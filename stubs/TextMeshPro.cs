// Stand-in for TextMeshPro, which can't be had here: nothing is drawn; the component holds the text it would show.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
    }
}
