// Stand-in for TextMesh Pro, written for this project: the text and dropdown components, only the
// members that the scripts, the example and the tests call.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }

    public class TextMeshPro : Component
    {
        public string text;
    }

    public class TMP_Dropdown : Component
    {
        public int value;
    }
}
