// Stand-in for the Unity engine: transforms, behaviours and the host's frames. Host.Frame does
// what the engine's player loop would; Host.Clear empties the scene for the next run.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Transform : Component
    {
        /// <summary>
        /// A plain per-object field that ignores the parent, unlike Unity, where position is in
        /// world space and moving a parent moves its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localEulerAngles;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 right
        {
            get { return rotation * new Vector3(1, 0, 0); }
        }

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }

        public void SetParent(Transform parent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string name)
        {
            return children.FirstOrDefault(child => child.gameObject.name == name);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        readonly List<(string method, float due, float repeatRate)> invokes = new List<(string, float, float)>();
        readonly List<Coroutine> coroutines = new List<Coroutine>();

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (GetType().GetMethod(methodName, Host.Methods) == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            invokes.Add((methodName, Time.time + time, repeatRate));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            if (coroutine.Step())
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
        }

        internal void RunInvokes()
        {
            foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToArray())
            {
                invokes.Remove(invoke);
                if (invoke.repeatRate > 0)
                {
                    invokes.Add((invoke.method, invoke.due + invoke.repeatRate, invoke.repeatRate));
                }
                Host.Call(this, invoke.method);
            }
        }

        internal void RunCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.Where(c => c.Due).ToArray())
            {
                if (coroutines.Contains(coroutine) && !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        float resumeAt;
        int frame;

        internal bool Due
        {
            get { return Time.time >= resumeAt && Host.frameCount > frame; }
        }

        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            // Only WaitForSeconds is understood; any other yielded value, including another
            // coroutine, resumes on the next frame, whereas Unity waits for a yielded coroutine to
            // finish.
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
            frame = Host.frameCount;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Host
    {
        internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static int frameCount;

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            Time.fixedTime = Time.time;
            frameCount++;
            MonoBehaviour[] behaviours = scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Running(b)))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.destroyed))
            {
                behaviour.RunInvokes();
            }
            Send(behaviours, "Update");
            // Coroutines advance on every behaviour not destroyed, even on inactive objects,
            // whereas Unity stops a behaviour's coroutines when its object is deactivated.
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.destroyed))
            {
                behaviour.RunCoroutines();
            }
            Send(behaviours, "LateUpdate");
            foreach (var destroy in destroys.Where(d => d.due <= Time.time).ToArray())
            {
                destroys.Remove(destroy);
                Remove(destroy.obj);
            }
        }

        public static void Clear()
        {
            foreach (GameObject gameObject in scene.ToArray())
            {
                Remove(gameObject);
            }
            destroys.Clear();
            Time.time = Time.deltaTime = Time.fixedTime = 0;
            frameCount = 0;
            PlayerPrefs.values.Clear();
            Application.loadedLevelName = "";
        }

        static bool Running(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void Send(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Running(b)))
            {
                Call(behaviour, message);
            }
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            if (obj is GameObject gameObject)
            {
                scene.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
                while (gameObject.transform.childCount > 0)
                {
                    Remove(gameObject.transform.GetChild(0).gameObject);
                }
                gameObject.transform.SetParent(null);
            }
        }

        internal static void Call(object target, string methodName, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, Methods);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
