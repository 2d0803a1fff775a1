// Stand-in for TextMeshPro (TMPro): a text label that holds its text.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
