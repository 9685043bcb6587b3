// Stand-in for TextMesh Pro (TMPro): text components that hold the text they show. There is no renderer.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        /// <summary>
        /// A plain field, so setting it redraws nothing, unlike TMP_Text, whose text property marks
        /// the mesh for rebuilding.
        /// </summary>
        public string text;
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
