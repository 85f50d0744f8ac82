// Stand-in for the Unity engine's built-in components and assets: physics bodies and contacts, renderers,
// audio, cameras, the Animator and Canvas, and Texture2D with a real PNG encoder. Nothing is drawn or
// heard: each keeps what it was told, so the host can print it.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>Moves by its velocity each physics step, slowed by drag; the host delivers contacts.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag, angularDrag = 0.05f, mass = 1;
        public bool isKinematic;

        /// <summary>
        /// Velocity changes here even on a kinematic body, where Unity ignores the force; Step
        /// still leaves a kinematic body where it is.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.VelocityChange) velocity += force;
            else velocity += (mode == ForceMode.Force ? force / mass : force) * Time.fixedDeltaTime;
        }

        /// <summary>
        /// Torque is divided by mass in this stub. Unity divides it by the body's inertia tensor,
        /// so turning rates differ from the engine's.
        /// </summary>
        public void AddTorque(Vector3 torque) { angularVelocity += torque / mass * Time.fixedDeltaTime; }

        /// <summary>
        /// Gravity is never applied in this stub, while a Unity Rigidbody falls under
        /// Physics.gravity unless useGravity is off. Only velocity, drag and angular velocity move
        /// the body here.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic) return;
            velocity *= Mathf.Clamp01(1 - drag * dt);
            angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
            transform.position += velocity * dt;
            transform.rotation = Quaternion.Euler(angularVelocity * Mathf.Rad2Deg * dt) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; collider = other.GetComponent<Collider>(); }
        public Collider collider { get; private set; }
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        /// <summary>The last clip played once through PlayOneShot.</summary>
        public AudioClip lastOneShot;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>0..1 across the view, z the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z, w = h * Screen.width / Screen.height;
            return new Vector3(0.5f + local.x / w * 0.5f, 0.5f + local.y / h * 0.5f, local.z);
        }

        /// <summary>Viewport to pixels of the screen; z stays the distance.</summary>
        public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z); }
    }

    public class Animator : Behaviour { }

    /// <summary>The graphics quality levels, lowest first.</summary>
    public static class QualitySettings
    {
        public static readonly string[] names = { "Low", "Medium", "High" };
        static int level = 2;

        public static int GetQualityLevel() { return level; }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = Mathf.Clamp(index, 0, names.Length - 1);
            Debug.Log("quality " + names[level]);
        }
    }

    public class Canvas : Behaviour { }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            // The format and mipChain arguments are ignored: each pixel always takes three bytes
            // and no mip levels are kept, where Unity sizes the texture by its format and adds a
            // mip chain when asked.
            pixels = new byte[width * height * 3];
        }

        /// <summary>Reads the screen into the texture; nothing is rendered here, so the screen is black.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(pixels, 0, pixels.Length); }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(pixels, y * width * 3, width * 3);
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in new ArraySegment<byte>(head, 4, 4)) crc = Crc(crc, b);
            foreach (byte b in data) crc = Crc(crc, b);
            byte[] tail = new byte[4];
            BigEndian(tail, 0, crc ^ 0xFFFFFFFF);
            s.Write(tail, 0, 4);
        }

        static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }
    }
}
