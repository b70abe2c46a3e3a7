// Plain stand-in for the Unity engine (not Unity itself): events, scene loading, and the UI and
// TextMeshPro widgets the game's scripts use. Nothing is drawn; each widget keeps its state.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        /// <summary>
        /// Calls only the listeners added with AddListener; Unity's events also call the persistent
        /// listeners set in the Inspector, which this stub cannot hold.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToList()) call(arg0);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string activeScene = "";

        /// <summary>
        /// Only records the name, which GetActiveScene reports at once, and nothing is loaded; in
        /// Unity a scene load completes on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => activeScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = activeScene };
    }
}

namespace UnityEngine
{
    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class Image : MonoBehaviour { }

    public class Toggle : MonoBehaviour
    {
        public bool isOn { get; set; }
    }

    /// <summary>The value stays in minValue..maxValue (rounded with wholeNumbers); a change invokes onValueChanged.</summary>
    public class Slider : MonoBehaviour
    {
        float min;
        float max = 1f;
        bool whole;
        float current;

        public UnityEvent<float> onValueChanged { get; private set; } = new UnityEvent<float>();

        public float minValue { get => min; set { min = value; Set(current); } }

        public float maxValue { get => max; set { max = value; Set(current); } }

        public bool wholeNumbers { get => whole; set { whole = value; Set(current); } }

        public float value { get => current; set => Set(value); }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, min, max);
            if (whole) v = System.MathF.Round(v);
            if (v == current) return;
            current = v;
            onValueChanged.Invoke(v);
        }

        internal override void OnCloned() => onValueChanged = new UnityEvent<float>();
    }
}

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>
    /// The value stays within the options; a change shows that option in captionText, then
    /// invokes onValueChanged. captionText is the dropdown's own text, not a child object.
    /// </summary>
    public class TMP_Dropdown : MonoBehaviour
    {
        List<string> optionList = new List<string>();
        int current;

        public TMP_Text captionText { get; private set; } = new TMP_Text();

        public UnityEvent<int> onValueChanged { get; private set; } = new UnityEvent<int>();

        /// <summary>Host side: the option labels.</summary>
        public IReadOnlyList<string> options => optionList;

        public int value
        {
            get => current;
            set
            {
                int v = System.Math.Clamp(value, 0, System.Math.Max(0, optionList.Count - 1));
                if (v == current) return;
                current = v;
                Show();
                onValueChanged.Invoke(v);
            }
        }

        public void ClearOptions()
        {
            optionList.Clear();
            current = 0;
            Show();
        }

        public void AddOptions(List<string> options)
        {
            optionList.AddRange(options);
            Show();
        }

        void Show() => captionText.text = current < optionList.Count ? optionList[current] : "";

        internal override void OnCloned()
        {
            optionList = new List<string>(optionList);
            captionText = new TMP_Text { text = captionText.text };
            onValueChanged = new UnityEvent<int>();
        }
    }
}
