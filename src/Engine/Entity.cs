using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Collision
{
    /// <summary>
    /// An axis-aligned box in world space.
    /// </summary>
    public class CollisionBox
    {
        public Vector3 Min;
        public Vector3 Max;

        public bool Intersects(CollisionBox other)
        {
            return Min.X <= other.Max.X && Max.X >= other.Min.X &&
                Min.Y <= other.Max.Y && Max.Y >= other.Min.Y &&
                Min.Z <= other.Max.Z && Max.Z >= other.Min.Z;
        }
    }
}

namespace Engine
{
    /// <summary>
    /// A node of the scene: a position and a rotation (in degrees) relative to its parent, so a
    /// child follows its parent's moves and turns. An entity may carry a collision box in a group.
    /// </summary>
    public class Entity
    {
        private static List<Entity> entities = new List<Entity>();

        private Vector3 position;
        private Vector3 rotation; // pitch, yaw, roll in degrees
        private Vector3 scale = Vector3.One;
        private Entity parent;
        private bool hidden;

        private int collisionGroup;
        private Vector3 boxMin;
        private Vector3 boxMax;
        private Collision.CollisionBox box;
        private List<int> collidedGroups = new List<int>();

        public Entity()
        {
            entities.Add(this);
        }

        public void Position(float x, float y, float z)
        {
            position = new Vector3(x, y, z);
        }

        public void Position(Vector3 position_)
        {
            position = position_;
        }

        /// <summary>
        /// Sets the rotation outright, in degrees.
        /// </summary>
        public void Rotate(float pitch, float yaw, float roll)
        {
            rotation = new Vector3(pitch, yaw, roll);
        }

        /// <summary>
        /// Adds to the rotation, in degrees.
        /// </summary>
        public void Turn(float pitch, float yaw, float roll)
        {
            rotation += new Vector3(pitch, yaw, roll);
        }

        /// <summary>
        /// Moves along the entity's own axes, so forward follows its facing.
        /// </summary>
        public void Move(Vector3 amount)
        {
            position += Vector3.Transform(amount, RotationMatrix());
        }

        /// <summary>
        /// Moves along the axes of the parent's space, whatever the entity's facing.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            position += new Vector3(x, y, z);
        }

        public void setParent(Entity parent_)
        {
            parent = parent_;
        }

        public void setScale(float x, float y, float z)
        {
            scale = new Vector3(x, y, z);
        }

        /// <summary>
        /// The position in the world, through every parent, or relative to the parent.
        /// </summary>
        public Vector3 getPosition(bool world)
        {
            if (world)
                return WorldMatrix().Translation;
            return position;
        }

        public float getPitch()
        {
            return rotation.X;
        }

        public void Hide()
        {
            hidden = true;
        }

        public void Unhide()
        {
            hidden = false;
        }

        private Matrix RotationMatrix()
        {
            return Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(rotation.Y),
                MathHelper.ToRadians(rotation.X), MathHelper.ToRadians(rotation.Z));
        }

        private Matrix WorldMatrix()
        {
            Matrix local = Matrix.CreateScale(scale) * RotationMatrix() * Matrix.CreateTranslation(position);
            if (parent == null)
                return local;
            return local * parent.WorldMatrix();
        }

        /// <summary>
        /// Gives the entity a box from min to max around its position, in a collision group. The
        /// last two values are taken in the callers' form; only overlap is tested.
        /// </summary>
        public void HasCollision(int group, Vector3 min, Vector3 max, int type, int response)
        {
            collisionGroup = group;
            boxMin = min;
            boxMax = max;
            box = new Collision.CollisionBox();
            UpdateBox();
        }

        public void RemoveCollision()
        {
            box = null;
            collidedGroups.Clear();
        }

        /// <summary>
        /// True when, at the last Update, this entity's box overlapped a box of the group and the
        /// two groups are paired with Engine.AddCollision.
        /// </summary>
        public bool EntitiesCollided(int group)
        {
            return collidedGroups.Contains(group);
        }

        private void UpdateBox()
        {
            Vector3 at = getPosition(true);
            box.Min = at + boxMin * scale;
            box.Max = at + boxMax * scale;
        }

        /// <summary>
        /// Moves every box with its entity and records which groups each one touches.
        /// </summary>
        public static void Update()
        {
            foreach (Entity entity in entities)
                if (entity.box != null)
                    entity.UpdateBox();

            foreach (Entity entity in entities)
            {
                if (entity.box == null)
                    continue;
                entity.collidedGroups.Clear();
                foreach (Entity other in entities)
                {
                    if (other != entity && other.box != null &&
                        Engine.AreCollisionGroupsPaired(entity.collisionGroup, other.collisionGroup) &&
                        entity.box.Intersects(other.box) && !entity.collidedGroups.Contains(other.collisionGroup))
                        entity.collidedGroups.Add(other.collisionGroup);
                }
            }
        }
    }
}
