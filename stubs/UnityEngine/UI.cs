// Stand-in for the Unity engine, written for this project: canvases, rect transforms, UI
// controls, their events, fonts and audio. Nothing is drawn or heard.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
    }

    /// <summary>
    /// Its rect comes from sizeDelta and pivot, in its own space.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }
    }

    public class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Unlike Unity's AudioClip.Create, this stub ignores the sample count, channels, frequency
        /// and stream flag, so the clip holds no audio.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play here only sets isPlaying, and nothing sets it back to false. In Unity it turns
        /// false once playback ends.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text;
        public Font font;
        public TextAnchor alignment;
    }

    public class Image : Graphic
    {
    }

    public class Selectable : MonoBehaviour
    {
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }

        private int chosen;
        public List<OptionData> options { get; } = new List<OptionData>();
        public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();

        /// <summary>
        /// Kept within the options; a change fires onValueChanged.
        /// </summary>
        public int value
        {
            get { return chosen; }
            set
            {
                int next = System.Math.Clamp(value, 0, System.Math.Max(options.Count - 1, 0));
                if (next != chosen)
                {
                    chosen = next;
                    onValueChanged.Invoke(next);
                }
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            chosen = 0;
        }
        public void AddOptions(List<string> names)
        {
            foreach (string name in names)
            {
                options.Add(new OptionData { text = name });
            }
        }
        /// <summary>
        /// Empty in this stub, while Unity's RefreshShownValue redraws the caption to show the
        /// chosen option.
        /// </summary>
        public void RefreshShownValue()
        {
        }
    }
}
