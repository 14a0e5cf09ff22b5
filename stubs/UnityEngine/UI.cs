// Stand-in for the Unity engine's UI (UnityEngine.UI), event system handlers (UnityEngine.EventSystems) and
// scene loading (UnityEngine.SceneManagement). Nothing is drawn or laid out: graphics keep what is set on
// them, the layout components only carry `enabled`, and pointer events come from the Host, not a screen.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;

        // No font: 7 units a character, 16 a line (about Unity's default 14-point Arial).
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in text.Split('\n'))
                {
                    longest = Math.Max(longest, line.Length);
                }
                return longest * 7f;
            }
        }

        public float preferredHeight
        {
            get { return text.Split('\n').Length * 16f; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Shadow : Behaviour
    {
    }

    public class Outline : Shadow
    {
    }

    public class HorizontalLayoutGroup : Behaviour
    {
    }

    public class ContentSizeFitter : Behaviour
    {
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        internal PointerEventData()
        {
        }

        public Vector2 position { get; set; }
        public GameObject pointerEnter { get; set; }
        public Camera pressEventCamera
        {
            get { return null; }
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the load happens at the end of the current frame (at once when no frame is running).
        public static void LoadScene(string sceneName)
        {
            if (Host.InFrame)
            {
                World.pendingScene = sceneName;
            }
            else
            {
                Host.LoadScene(sceneName);
            }
        }
    }
}
