// Stand-in for UnityEngine's 2D physics: box colliders and the point query that finds them.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The first active collider whose box, edges included, holds the point.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (GameObject go in PlayerLoop.objects)
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box == null || !box.enabled || !go.inScene || !go.activeInHierarchy)
                {
                    continue;
                }
                Vector2 centre = (Vector2)go.transform.position + box.offset;
                if (Mathf.Abs(point.x - centre.x) <= box.size.x / 2 && Mathf.Abs(point.y - centre.y) <= box.size.y / 2)
                {
                    return box;
                }
            }
            return null;
        }
    }
}
