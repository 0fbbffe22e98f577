// Stand-in for Unity's 2D physics: circle colliders and the one overlap query the game makes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Active enabled circle colliders (position + offset, radius) that meet the circle, in creation order.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Object o in Object._live)
            {
                if (o is CircleCollider2D c && c._on && Vector2.Distance((Vector2)c.transform.position + c.offset, point) <= c.radius + radius)
                    hits.Add(c);
            }
            return hits.ToArray();
        }
    }
}
