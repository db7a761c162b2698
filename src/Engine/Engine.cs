// Renderer stand-in: RenderWorld, reset3DGraphics, PointSprite and SpherePrimitive stand in for the
// engine's renderer of meshes, sky, point sprites, primitives and skinned models. They draw no more
// of the 3D world than a clear. The collision pairing here is the engine's own.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Engine
{
    public static class Engine
    {
        private static List<Point> collisionPairs = new List<Point>();

        /// <summary>
        /// Boxes of these two groups are tested against each other.
        /// </summary>
        public static void AddCollision(int groupA, int groupB)
        {
            collisionPairs.Add(new Point(groupA, groupB));
        }

        public static bool AreCollisionGroupsPaired(int groupA, int groupB)
        {
            return collisionPairs.Contains(new Point(groupA, groupB)) ||
                collisionPairs.Contains(new Point(groupB, groupA));
        }

        /// <summary>
        /// Stand-in: clears the screen to the given colour.
        /// </summary>
        public static void RenderWorld(GraphicsDeviceManager graphics, Color clearColor, Effect effect)
        {
            graphics.GraphicsDevice.Clear(clearColor);
        }

        /// <summary>
        /// Puts back the device states that 3D drawing needs after sprite drawing.
        /// </summary>
        public static void reset3DGraphics(GraphicsDeviceManager graphics)
        {
            graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            graphics.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
        }
    }

    /// <summary>
    /// Stand-in: keeps the device that point sprites are drawn with.
    /// </summary>
    public static class PointSprite
    {
        private static GraphicsDevice device;

        public static void Initialize(GraphicsDevice device_, ContentManager content)
        {
            device = device_;
        }
    }
}

namespace Engine.Primitives3D
{
    /// <summary>
    /// Stand-in: a sphere placed in the world that the renderer stand-in does not draw.
    /// </summary>
    public class SpherePrimitive : Entity
    {
        private GraphicsDevice device;

        public SpherePrimitive(GraphicsDevice device_)
        {
            device = device_;
        }
    }
}
