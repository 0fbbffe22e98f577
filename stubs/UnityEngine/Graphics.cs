// Stand-in for Unity's sprites, renderers, textures and camera: blank art that only keeps its values.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp,
        Mirror,
        MirrorOnce
    }

    public class Texture : Object
    {
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        public int anisoLevel { get; set; } = 1;

        public TextureWrapMode wrapMode { get; set; }

        public float mipMapBias { get; set; }
    }

    /// <summary>
    /// Raw RGBA32 bytes, width x height x 4.
    /// </summary>
    public sealed class Texture2D : Texture
    {
        private byte[] _data;

        public Texture2D(int width, int height)
        {
            Reinitialize(width, height);
        }

        public int width { get; private set; }

        public int height { get; private set; }

        public bool Reinitialize(int width, int height)
        {
            this.width = width;
            this.height = height;
            _data = new byte[width * height * 4];
            return true;
        }

        public void LoadRawTextureData(byte[] data)
        {
            _data = data;
        }

        public byte[] GetRawTextureData()
        {
            return _data;
        }

        public void Apply()
        {
        }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// A camera without a scene object, where a screen point is the world point.
        /// </summary>
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }
}
