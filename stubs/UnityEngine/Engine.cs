// Stand-in for the rest of the Unity engine the scripts call: time, screen, input, log, the
// orthographic camera, 2D circle overlaps and the plain components (colliders, sprite renderer).
// No drawing and no real physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return 1f / 30f; } }
        public static float time { get { return Host.frame * deltaTime; } }
    }

    // Set by the host: the window's size in pixels and the pointer's position in it.
    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        // Pixels from the screen's centre, orthographicSize world units to half the screen's height;
        // z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z + position.z);
        }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider : Behaviour { }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
    }

    public static class Physics2D
    {
        // Enabled circles on active objects, their radius times the object's scale, that touch the
        // given circle.
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Vector3 scale = go.transform.lossyScale;
                foreach (Component c in go.components)
                {
                    CircleCollider2D circle = c as CircleCollider2D;
                    if (circle == null || !circle.enabled) continue;
                    float r = circle.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
                    if (Vector2.Distance(point, go.transform.position) <= radius + r) hits.Add(circle);
                }
            }
            return hits.ToArray();
        }
    }
}
