// Stand-in for TextMeshPro (TMPro): only the members that the scripts, example/ and tests/ call; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_Text : MonoBehaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;
        }

        public int value;
        public List<OptionData> options = new List<OptionData>();

        public void ClearOptions()
        {
            options.Clear();
        }

        public void AddOptions(List<string> texts)
        {
            options.AddRange(texts.Select(text => new OptionData { text = text }));
        }
    }
}
