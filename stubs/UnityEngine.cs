// Stand-in for the Unity engine, which can't run here: only the members the game's scripts call,
// doing the real work (transforms with parents, Unity's Euler convention, SmoothDamp, meshes
// combined by their matrices, PlayerPrefs kept in a file). The frame loop is in EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        /// <summary>Critically damped spring toward target over about smoothTime seconds, never overshooting.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float dt = Time.deltaTime;
            if (dt <= 0f)
                return current;
            float omega = 2f / Math.Max(0.0001f, smoothTime);
            float k = omega * dt;
            float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
            Vector3 change = current - target;
            Vector3 temp = (currentVelocity + omega * change) * dt;
            currentVelocity = (currentVelocity - omega * temp) * decay;
            Vector3 output = target + (change + temp) * decay;
            if (Dot(target - current, output - target) > 0f)
            {
                output = target;
                currentVelocity = zero;
            }
            return output;
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            float half = degrees * Mathf.Deg2Rad * 0.5f;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        /// <summary>Degrees, applied in Unity's order: z first, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0f, 1f, 0f) * Axis(x, 1f, 0f, 0f) * Axis(z, 0f, 0f, 1f);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

        public Vector3 eulerAngles
        {
            get
            {
                float m12 = 2f * (y * z - w * x);
                float ex = (float)Math.Asin(Math.Clamp(-m12, -1f, 1f));
                float ey, ez;
                if (Math.Abs(m12) < 0.99999f)
                {
                    ey = (float)Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                    ez = (float)Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
                }
                else
                {
                    ey = (float)Math.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
                    ez = 0f;
                }
                return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360f), Mathf.Repeat(ey * Mathf.Rad2Deg, 360f), Mathf.Repeat(ez * Mathf.Rad2Deg, 360f));
            }
        }

        /// <summary>Normalized blend along the shorter way; t is clamped to [0, 1].</summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
            Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }

    public struct Matrix4x4
    {
        Vector3 c0, c1, c2, c3;

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4
        {
            c0 = q * new Vector3(s.x, 0f, 0f),
            c1 = q * new Vector3(0f, s.y, 0f),
            c2 = q * new Vector3(0f, 0f, s.z),
            c3 = pos,
        };

        public Vector3 MultiplyPoint(Vector3 p) => c0 * p.x + c1 * p.y + c2 * p.z + c3;
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / Math.PI);
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp01(float t) => Math.Clamp(t, 0f, 1f);
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        /// <summary>Lerp along the shorter way round the circle, in degrees.</summary>
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360f);
            if (delta > 180f)
                delta -= 360f;
            return a + delta * Clamp01(t);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3((float)random.NextDouble() * 2f - 1f, (float)random.NextDouble() * 2f - 1f, (float)random.NextDouble() * 2f - 1f);
                    if (v.sqrMagnitude <= 1f)
                        return v;
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Strings kept in memory; Save writes them all to PlayerPrefs.json in the working folder, read on first use.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(FileName)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName))
            : new Dictionary<string, string>();

        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => Values[key] = value;
        public static void Save() => File.WriteAllText(FileName, JsonSerializer.Serialize(Values));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Removes the object at once and calls OnDestroy on each script it held.</summary>
        public static void Destroy(Object obj)
        {
            // Unity delays destruction until after the current Update loop and sends OnDisable
            // before OnDestroy to enabled scripts. This stub does neither, so a destroyed object
            // leaves GetComponent at once and the host skips its scripts for the rest of the
            // frame.
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    Destroy(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    Destroy(c);
                go.transform.parent = null;
                GameObject.all.Remove(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour behaviour)
                    EngineHost.Send(behaviour, "OnDestroy");
            }
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (null == transform.parent || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            all.Add(this);
        }

        /// <summary>
        /// Unity's SetActive sends OnEnable or OnDisable to the scripts of the object and its
        /// children. This stub only changes the flag, which activeInHierarchy and the host's checks
        /// then read.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds what the type's [RequireComponent] asks for first, then calls the new script's Awake.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (null == components.Find(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // Unity sends OnEnable right after Awake for an enabled script. It also holds back
            // Awake on an inactive object until that object is activated. This stub sends Awake
            // alone, and sends it even when the object is inactive.
            if (component is MonoBehaviour behaviour)
                EngineHost.Send(behaviour, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal IEnumerable<T> InChildren<T>()
        {
            if (!activeInHierarchy)
                return Enumerable.Empty<T>();
            return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.InChildren<T>()));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.InChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => gameObject.InChildren<T>().ToArray();

        public void GetComponentsInChildren<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(gameObject.InChildren<T>());
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here. In Unity, enabled is a property, and changing it sends
        /// OnEnable or OnDisable, which this stub never does. The host reads the field only before
        /// each message it sends.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield now; the host resumes it each frame after Update.</summary>
        public void StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Keeps the world position and rotation, as Unity does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return null == parent ? local : parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(localRotation) * ((null == parent ? p : parent.InverseTransformPoint(p)) - localPosition);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }

        public Vector3 position
        {
            get => null == parent ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = null == parent ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => null == parent ? localRotation : parent.rotation * localRotation;
            set => localRotation = null == parent ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        /// <summary>Turns forward toward the point with no roll.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 f = worldPosition - position;
            if (f.sqrMagnitude == 0f)
                return;
            f = f / f.magnitude;
            rotation = Quaternion.Euler(-(float)Math.Asin(f.y) * Mathf.Rad2Deg, (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0f);
        }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
    public enum AvatarIKHint { LeftKnee, RightKnee, LeftElbow, RightElbow }

    /// <summary>Keeps the IK goals and hints it is given, for the pose it would solve.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<object, Vector3> positions = new Dictionary<object, Vector3>();
        readonly Dictionary<object, Quaternion> rotations = new Dictionary<object, Quaternion>();
        readonly Dictionary<object, float> positionWeights = new Dictionary<object, float>();
        readonly Dictionary<object, float> rotationWeights = new Dictionary<object, float>();

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => positions[goal] = goalPosition;
        public Vector3 GetIKPosition(AvatarIKGoal goal) => positions.GetValueOrDefault(goal);
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) => rotations[goal] = goalRotation;
        public Quaternion GetIKRotation(AvatarIKGoal goal) => rotations.GetValueOrDefault(goal, Quaternion.identity);
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => positionWeights[goal] = value;
        public float GetIKPositionWeight(AvatarIKGoal goal) => positionWeights.GetValueOrDefault(goal);
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) => rotationWeights[goal] = value;
        public float GetIKRotationWeight(AvatarIKGoal goal) => rotationWeights.GetValueOrDefault(goal);
        public void SetIKHintPosition(AvatarIKHint hint, Vector3 hintPosition) => positions[hint] = hintPosition;
        public Vector3 GetIKHintPosition(AvatarIKHint hint) => positions.GetValueOrDefault(hint);
        public void SetIKHintPositionWeight(AvatarIKHint hint, float value) => positionWeights[hint] = value;
        public float GetIKHintPositionWeight(AvatarIKHint hint) => positionWeights.GetValueOrDefault(hint);
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        /// <summary>Replaces this mesh with all instances' meshes, each placed by its matrix; null meshes are skipped.</summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            List<Vector3> allVertices = new List<Vector3>();
            List<int> allTriangles = new List<int>();
            foreach (CombineInstance instance in combine)
            {
                if (null == instance.mesh)
                    continue;
                int offset = allVertices.Count;
                allVertices.AddRange(instance.mesh.vertices.Select(instance.transform.MultiplyPoint));
                allTriangles.AddRange(instance.mesh.triangles.Select(index => index + offset));
            }
            vertices = allVertices.ToArray();
            triangles = allTriangles.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Unity's mesh getter gives the filter its own copy of sharedMesh on first read. Here both
        /// names reach the same Mesh, so a change made through mesh shows in every filter that
        /// shares it.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class MeshRenderer : Component
    {
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogDensity = 0.01f;
    }

    public class AsyncOperation
    {
        internal int steps;
        public float progress => Math.Min(1f, steps / 10f);
        public bool isDone => steps >= 10;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        /// <summary>The load climbs a tenth each frame; the stand-in has no scene content to bring in.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            loading.Add(operation);
            return operation;
        }
    }
}
