using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Engine
{
    /// <summary>
    /// A static model in the world, optionally with a collision box taken from a second model.
    /// </summary>
    public class Mesh : Entity
    {
        private Model model;

        public Mesh(ContentManager content)
        {
        }

        public void LoadModel(ContentManager content, string asset)
        {
            model = content.Load<Model>(asset);
        }

        /// <summary>
        /// The collision box spans the collision model's vertices, so an entity standing on the
        /// model's top face touches it.
        /// </summary>
        public void LoadCollisionModel(ContentManager content, string asset, int group)
        {
            Model collisionModel = content.Load<Model>(asset);
            Vector3 min = new Vector3(float.MaxValue);
            Vector3 max = new Vector3(float.MinValue);

            foreach (ModelMesh mesh in collisionModel.Meshes)
            {
                foreach (ModelMeshPart part in mesh.MeshParts)
                {
                    int stride = part.VertexBuffer.VertexDeclaration.VertexStride;
                    Vector3[] positions = new Vector3[part.NumVertices];
                    part.VertexBuffer.GetData(part.VertexOffset * stride, positions, 0, part.NumVertices, stride);
                    foreach (Vector3 vertex in positions)
                    {
                        min = Vector3.Min(min, vertex);
                        max = Vector3.Max(max, vertex);
                    }
                }
            }

            HasCollision(group, min, max, 0, 0);
        }
    }

    /// <summary>
    /// A viewpoint in the world with its near and far clip distances.
    /// </summary>
    public class Camera : Entity
    {
        private GraphicsDeviceManager deviceManager;
        private float nearClip = 1;
        private float farClip = 1000;

        public Camera(GraphicsDeviceManager deviceManager_)
        {
            deviceManager = deviceManager_;
        }

        public void setClipRange(float near, float far)
        {
            nearClip = near;
            farClip = far;
        }
    }

    /// <summary>
    /// The sky around the world: one cube texture.
    /// </summary>
    public class Skybox
    {
        public TextureCube Texture;
    }

    public class SkyboxReader : ContentTypeReader<Skybox>
    {
        protected override Skybox Read(ContentReader input, Skybox existingInstance)
        {
            Skybox skybox = existingInstance ?? new Skybox();
            skybox.Texture = input.ReadObject<TextureCube>();
            return skybox;
        }
    }
}
