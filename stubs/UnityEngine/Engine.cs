// Stand-in for Unity's engine (UnityEngine): the frame loop, time, input, a plain 2D motion step, coroutines and scenes.
// Engine is host-side: a program calls Engine.Frame() where Unity's player would run a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		// One frame of Time.fixedDeltaTime: Start, FixedUpdate, motion and contacts, Update, coroutines, delayed destroys.
		public static void Frame() {
			Time.time += Time.fixedDeltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(started.Add)) b.Message("Start", null);
			foreach (MonoBehaviour b in Behaviours()) b.Message("FixedUpdate", null);
			Move();
			foreach (MonoBehaviour b in Behaviours()) b.Message("Update", null);
			foreach (var r in routines.ToList()) {
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if ((r.routine.Current as YieldInstruction)?.keepWaiting != true && !r.routine.MoveNext()) routines.Remove(r);
			}
			foreach (var d in doomed.Where(d => d.time <= Time.time).ToList()) {
				doomed.Remove(d);
				Object.Destroy(d.obj);
			}
			Input.keyReleased = KeyCode.None;
		}

		// Clears the world, the coroutines, PlayerPrefs, the tilt and the clock, as a fresh start of the player would.
		public static void Reset() {
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			started.Clear();
			contacts.Clear();
			PlayerPrefs.DeleteAll();
			SceneManager.sceneLoaded = null;
			Input.acceleration = new Vector3(0f, 0f);
			Time.time = Time.levelStart = 0f;
		}

		// A snapshot of the scripts, each passed over once its object is no longer active.
		static IEnumerable<MonoBehaviour> Behaviours() {
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList().Where(b => b.gameObject.activeInHierarchy);
		}

		// velocity += gravity * dt, position += velocity * dt; a rigidbody's collider circle that first overlaps another
		// collider sends OnTriggerEnter2D (either is a trigger) or OnCollisionEnter2D to the rigidbody's object. No bouncing.
		static void Move() {
			foreach (Rigidbody2D body in Active<Rigidbody2D>()) {
				body.velocity += Physics2D.gravity * Time.fixedDeltaTime;
				body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
				Collider2D own = body.GetComponent<Collider2D>();
				if (own == null) continue;
				foreach (Collider2D other in Active<Collider2D>().Where(c => c != own)) {
					if ((own.transform.position - other.transform.position).magnitude >= own.radius + other.radius) {
						contacts.Remove((own, other));
					} else if (contacts.Add((own, other))) {
						// Only the rigidbody's object gets the message here; Unity sends it to
						// both objects.
						if (own.isTrigger || other.isTrigger) body.gameObject.SendMessage("OnTriggerEnter2D", other);
						else body.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
					}
				}
			}
		}

		static List<T> Active<T>() where T : Component {
			return objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
		}
	}

	public static class Time {
		public static float fixedDeltaTime = 0.02f;
		internal static float levelStart;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad => time - levelStart;
	}

	public enum KeyCode { None, Escape }

	// The device: the host sets the tilt and the key released in the next frame.
	public static class Input {
		public static Vector3 acceleration;
		public static KeyCode keyReleased;

		public static bool GetKeyUp(KeyCode key) {
			return key == keyReleased;
		}
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0f, -9.81f);
	}

	public class YieldInstruction {
		public virtual bool keepWaiting => false;
	}

	public class WaitForEndOfFrame : YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		readonly float until;

		public WaitForSeconds(float seconds) {
			until = Time.time + seconds;
		}

		public override bool keepWaiting => Time.time < until;
	}

	public class WaitUntil : YieldInstruction {
		readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate) {
			this.predicate = predicate;
		}

		public override bool keepWaiting => !predicate();
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	// Scene files are not written: the host builds a scene's objects in sceneLoaded.
	public static class SceneManager {
		public static Action<Scene> sceneLoaded;
		static Scene active;

		public static Scene GetActiveScene() {
			return active;
		}

		public static void LoadScene(string sceneName) {
			Engine.objects.RemoveAll(o => !o.keep);
			active = new Scene { name = sceneName };
			Time.levelStart = Time.time;
			sceneLoaded?.Invoke(active);
		}

		public static void LoadSceneAsync(string sceneName) {
			// Loads at once, unlike Unity, which finishes the load on a later frame.
			LoadScene(sceneName);
		}
	}
}
