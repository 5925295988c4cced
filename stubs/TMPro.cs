// Stand-in for the TextMesh Pro package (not the package itself): only the members that src/, host/ and
// tests/ call.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Behaviour
    {
        /// <summary>-1 while nothing is picked.</summary>
        public int value { get; set; }
    }
}
