// Stand-in for the Unity engine, which cannot run here: game objects and the components that the
// game's scripts and the Player call, and the coroutines that MonoBehaviour starts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public Transform transform;
		public Animation animation;
		public Renderer renderer;
		List<Component> components = new List<Component>();

		// Every object here can move, animate and be drawn, so each gets all three at once.
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			animation = AddComponent<Animation>();
			renderer = AddComponent<Renderer>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Unity sends Awake by name, public or not, as the component is added.
			MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (awake != null)
				awake.Invoke(component, null);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.Find(c => c is T) as T;
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
	}

	public class Transform : Component
	{
		public Vector3 position;
		// The rotation is a unit quaternion, so turns about world axes compose as Unity's do.
		float w = 1, qx, qy, qz;

		// Euler angles in degrees, applied about z, then x, then y, as in Unity.
		public Vector3 eulerAngles
		{
			get
			{
				float x = (float)Math.Asin(Math.Clamp(2 * (w * qx - qy * qz), -1, 1));
				float y = Mathf.Atan2(2 * (qx * qz + w * qy), 1 - 2 * (qx * qx + qy * qy));
				float z = Mathf.Atan2(2 * (qx * qy + w * qz), 1 - 2 * (qx * qx + qz * qz));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
			set
			{
				w = 1;
				qx = qy = qz = 0;
				Rotate(value, Space.World);
			}
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Turn(0, 0, 1, eulers.z);
			Turn(1, 0, 0, eulers.x);
			Turn(0, 1, 0, eulers.y);
		}

		// Turns the forward axis, +z, toward the point, keeping the object upright.
		public void LookAt(Vector3 worldPosition)
		{
			float dx = worldPosition.x - position.x;
			float dy = worldPosition.y - position.y;
			float dz = worldPosition.z - position.z;
			eulerAngles = new Vector3(Degrees(Mathf.Atan2(-dy, Mathf.Sqrt(dx * dx + dz * dz))), Degrees(Mathf.Atan2(dx, dz)), 0);
		}

		// Multiplies the rotation on the left by a turn about a world axis.
		void Turn(float ax, float ay, float az, float degrees)
		{
			float s = Mathf.Sin(degrees * Mathf.PI / 360);
			float c = Mathf.Cos(degrees * Mathf.PI / 360);
			float nw = c * w - s * (ax * qx + ay * qy + az * qz);
			float nx = c * qx + s * (ax * w + ay * qz - az * qy);
			float ny = c * qy + s * (ay * w + az * qx - ax * qz);
			qz = c * qz + s * (az * w + ax * qy - ay * qx);
			w = nw;
			qx = nx;
			qy = ny;
		}

		static float Degrees(float radians)
		{
			return (radians * 180 / Mathf.PI + 360) % 360;
		}
	}

	// Remembers the clip it plays; the stand-in draws nothing, so a fade is not blended.
	public class Animation : Component
	{
		string clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public bool isPlaying { get { return clip != null; } }

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		public void Play(string animation)
		{
			clip = animation;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			clip = animation;
		}

		public void Stop()
		{
			clip = null;
		}
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Component
	{
		// Coroutines parked on a WaitForSeconds, with the Time.time at which each is due. That is
		// the one yield the scripts use.
		static List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>>();

		// Runs the coroutine to its first yield, as Unity does, then parks it.
		public void StartCoroutine(IEnumerator routine)
		{
			Step(routine);
		}

		// The host calls this once a frame, after Update, when Unity resumes coroutines.
		public static void ResumeCoroutines()
		{
			List<KeyValuePair<float, IEnumerator>> due = waiting.FindAll(pair => pair.Key <= Time.time);
			waiting.RemoveAll(pair => pair.Key <= Time.time);
			foreach (KeyValuePair<float, IEnumerator> pair in due)
				Step(pair.Value);
		}

		static void Step(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting.Add(new KeyValuePair<float, IEnumerator>(Time.time + (wait == null ? 0 : wait.seconds), routine));
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
