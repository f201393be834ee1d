// Stand-in for TextMeshPro: a text and an input field that hold text; nothing is drawn.
using UnityEngine;

namespace TMPro {
public class TextMeshProUGUI : MonoBehaviour { public string text = ""; public Color32 color; }
public class TMP_InputField : MonoBehaviour { public string text = ""; }
}
