// Stand-in for UnityEngine's SpriteRenderer, Animator, Camera and Screen. Nothing is drawn: a
// host reads the renderers to show the game its own way.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    /// <summary>
    /// Holds the controller's parameters and plays one clip: when clipLength is set, each time the
    /// clip ends the function named by endEvent is called on the object, as an animation event.
    /// </summary>
    public class Animator : Behaviour
    {
        public float clipLength;
        public string endEvent;

        private Dictionary<string, int> integers;
        private float time;
        private bool stopped;

        public void SetInteger(string name, int value)
        {
            if (integers == null)
            {
                integers = new Dictionary<string, int>();
            }
            integers[name] = value;
        }

        public void Update(float deltaTime)
        {
            if (stopped || clipLength <= 0)
            {
                return;
            }
            time += deltaTime;
            if (time >= clipLength)
            {
                time -= clipLength;
                if (endEvent != null)
                {
                    gameObject.SendMessage(endEvent);
                }
            }
        }

        public void StopPlayback()
        {
            stopped = true;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    /// <summary>
    /// An orthographic camera looking down the z axis; the viewport runs from 0 to 1 across the
    /// screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The camera being rendered, during the render step.</summary>
        public static Camera current { get; internal set; }

        /// <summary>The first enabled camera in the loaded scenes.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in PlayerLoop.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.inScene && go.activeInHierarchy)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        private Vector3 Extent
        {
            get { return new Vector3(orthographicSize * 2 * pixelWidth / pixelHeight, orthographicSize * 2, 1); }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x / Extent.x + 0.5f, offset.y / Extent.y + 0.5f, offset.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 offset = new Vector3((position.x - 0.5f) * Extent.x, (position.y - 0.5f) * Extent.y, position.z);
            return transform.position + offset;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return new Vector3(viewport.x * pixelWidth, viewport.y * pixelHeight, viewport.z);
        }
    }
}
