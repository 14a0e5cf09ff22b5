// Stand-in for the Unity engine: the rendering and audio components the game sets. Nothing is drawn or
// heard; they keep what is set on them. A sprite has no pixels and a fixed size of 1 x 1 world units.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 size { get; set; }
    }

    public class Renderer : Component
    {
        // Every sprite is 1 x 1 world units; the renderer's bounds scale with its transform.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return this is SpriteRenderer r && r.sprite == null ? new Bounds() : new Bounds { size = new Vector3(s.x, s.y, 0) };
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public string sortingLayerName { get; set; } = "Default";
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter = 1, MiddleCenter = 4
    }

    public static class RectTransformUtility
    {
        // The canvas is an overlay at scale 1: a screen point is the world point on the rect's plane.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect == null ? 0 : rect.position.z);
            return true;
        }
    }
}
