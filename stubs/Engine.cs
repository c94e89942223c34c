// Stand-in for the Unity engine, not the engine: the scene and its frame loop, which the host runs.
// It has no engine counterpart.
using System.Collections.Generic;
using System.Linq;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<(GameObject target, float time)> destroys = new List<(GameObject, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		public static float time;

		// A fresh scene: no objects, no input, the same random numbers.
		public static void Reset()
		{
			objects.Clear();
			destroys.Clear();
			touching.Clear();
			time = 0;
			CrossPlatformInputManager.EndFrame(true);
			// Reseeded with the same number on every reset, so runs repeat. Unity's generator
			// starts from a varying seed.
			Random.generator = new System.Random(0);
		}

		// Takes an object and its children out of the scene, for Instantiate to clone.
		public static GameObject Prefab(GameObject _object)
		{
			foreach(var part in _object.transform.Tree(true)) {objects.Remove(part);}
			return _object;
		}

		public static void Step(float _deltaTime)
		{
			Time.deltaTime = _deltaTime;
			time += _deltaTime;
			Wake(Active());
			Reap();
			foreach(var behaviour in Behaviours().Where(b => b.enabled && !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			// FixedUpdate runs once per Step here. Unity runs it on its own fixed timestep, zero
			// or more times a frame.
			Each("FixedUpdate");
			foreach(var agent in Object.FindObjectsOfType<NavMeshAgent>()) {agent.Walk(_deltaTime);}
			Triggers();
			Each("Update");
			CrossPlatformInputManager.EndFrame(false);
			Reap();
		}

		internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy);
		internal static IEnumerable<Collider> Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled);
		static List<MonoBehaviour> Behaviours() => Object.FindObjectsOfType<MonoBehaviour>().ToList();

		internal static void Wake(IEnumerable<GameObject> _objects)
		{
			foreach(var behaviour in _objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.awoken).ToList())
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
		}

		static void Each(string _method)
		{
			foreach(var behaviour in Behaviours().Where(b => b.enabled)) {Call(behaviour, _method);}
		}

		internal static void Call(Component _target, string _method, object _argument = null)
		{
			var method = _target.GetType().GetMethod(_method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			method?.Invoke(_target, method.GetParameters().Length == 0 ? null : new[] { _argument });
		}

		// A trigger that begins to overlap another enabled collider tells the scripts of both objects.
		static void Triggers()
		{
			var colliders = Colliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for(int first = 0; first < colliders.Count; first++)
			{
				for(int second = first + 1; second < colliders.Count; second++)
				{
					Collider a = colliders[first], b = colliders[second];
					// Unlike Unity, a trigger fires here with no Rigidbody on either side, and no
					// OnTriggerStay or OnTriggerExit is ever sent.
					if((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && (Physics.Touching(a, b) || Physics.Touching(b, a)))
					{
						now.Add((a, b));
						if(!touching.Contains((a, b)))
						{
							a.gameObject.SendMessage("OnTriggerEnter", b);
							b.gameObject.SendMessage("OnTriggerEnter", a);
						}
					}
				}
			}
			touching = now;
		}

		internal static void Destroy(GameObject _object, float _delay) => destroys.Add((_object, time + _delay));

		static void Reap()
		{
			foreach(var due in destroys.Where(d => d.time <= time).ToList())
			{
				destroys.Remove(due);
				foreach(var part in due.target.transform.Tree(true).Where(objects.Remove).ToList()) {part.SendMessage("OnDestroy");}
				due.target.transform.SetParent(null);
			}
		}
	}
}
