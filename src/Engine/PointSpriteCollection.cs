using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Engine
{
    /// <summary>
    /// How often a collection's vertex buffer is expected to be rebuilt.
    /// </summary>
    public enum VertexBufferQuality
    {
        Low,
        High
    }

    public struct PointSpriteVertex
    {
        public Vector3 Position;

        public PointSpriteVertex(Vector3 position)
        {
            Position = position;
        }
    }

    /// <summary>
    /// A set of camera-facing sprites that share one texture, such as blades of grass.
    /// </summary>
    public class PointSpriteCollection
    {
        public List<PointSpriteVertex> pointSprites = new List<PointSpriteVertex>();
        private GraphicsDevice device;
        private Texture2D texture;
        private VertexBufferQuality quality;

        public PointSpriteCollection(GraphicsDevice device_, Texture2D texture_)
        {
            device = device_;
            texture = texture_;
        }

        public void SetVertexBufferQuality(VertexBufferQuality quality_)
        {
            quality = quality_;
        }

        public void Add(Vector3 position)
        {
            pointSprites.Add(new PointSpriteVertex(position));
        }

        /// <summary>
        /// Removes every point that equals one in the list.
        /// </summary>
        public void Remove(List<PointSpriteVertex> points)
        {
            if (points.Count == 0)
                return;
            HashSet<PointSpriteVertex> toRemove = new HashSet<PointSpriteVertex>(points);
            pointSprites.RemoveAll(point => toRemove.Contains(point));
        }

        public void ClearAll()
        {
            pointSprites.Clear();
        }

        public int GetNumberOfPoints()
        {
            return pointSprites.Count;
        }
    }
}
