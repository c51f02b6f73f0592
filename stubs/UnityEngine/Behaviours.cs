// Stand-in for the Unity engine: Behaviour, MonoBehaviour with its coroutines and Invoke, and what
// a coroutine can wait for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        sealed class Routine {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public double resumeAt;
            public int frame;
            public bool dead;
        }

        sealed class Invocation {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public int frame;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();

        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine up to its first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) {
            Routine r = new Routine { owner = this, body = routine };
            routines.Add(r);
            Advance(r);
            // The Coroutine returned is tied to nothing in this stub; in Unity it can be passed to
            // StopCoroutine or yielded to wait for that routine.
            return new Coroutine();
        }

        public void StopAllCoroutines() {
            foreach (Routine r in routines) {
                if (ReferenceEquals(r.owner, this)) {
                    r.dead = true;
                }
            }
            routines.RemoveAll(r => r.dead);
        }

        public void Invoke(string methodName, float time) {
            invocations.Add(new Invocation { owner = this, method = methodName, due = Host.now + time, frame = Host.frame });
        }

        static void Advance(Routine r) {
            bool more = false;
            try {
                more = r.body.MoveNext();
            } catch (Exception e) {
                Host.Report(e);
            }
            if (!more || r.dead) {
                r.dead = true;
                routines.Remove(r);
                return;
            }
            r.frame = Host.frame;
            r.wait = r.body.Current;
            if (r.wait is WaitForSeconds w) {
                r.resumeAt = Host.now + w.seconds;
            }
        }

        static bool Ready(Routine r) {
            if (Host.frame <= r.frame) {
                return false;
            }
            if (r.wait is WaitForSeconds) {
                return Host.now + Host.Eps >= r.resumeAt;
            }
            // Any other yielded value, a Coroutine included, resumes the routine on the next frame
            // in this stub, whereas Unity waits for a yielded Coroutine to finish.
            return !(r.wait is AsyncOperation operation) || operation.isDone;
        }

        /// <summary>Resumes the routines that are due; those of destroyed or inactive objects die.</summary>
        internal static void RunRoutines() {
            foreach (Routine r in routines.ToArray()) {
                if (r.dead) {
                    continue;
                }
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) {
                    r.dead = true;
                    routines.Remove(r);
                } else if (Ready(r)) {
                    Advance(r);
                }
            }
        }

        internal static void RunInvokes() {
            foreach (Invocation call in invocations.ToArray()) {
                if (call.owner.destroyed) {
                    invocations.Remove(call);
                } else if (Host.frame > call.frame && Host.now + Host.Eps >= call.due) {
                    invocations.Remove(call);
                    MethodInfo m = Host.FindMethod(call.owner.GetType(), call.method, 0);
                    if (m == null) {
                        Debug.Log("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
                    } else {
                        Host.Call(m, call.owner);
                    }
                }
            }
        }

        internal static void ForgetAll() {
            routines.Clear();
            invocations.Clear();
        }
    }

    public sealed class Coroutine {
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
