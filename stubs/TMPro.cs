// Stands in for Unity's TextMeshPro: a text block and an input field.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
        public float fontSize = 36;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class TMP_InputField : MonoBehaviour
    {
        /// <summary>
        /// Setting text fires no change event here, unlike TextMeshPro's input field.
        /// </summary>
        public string text;
    }
}
