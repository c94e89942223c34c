// Stand-in for the Unity engine, not the engine: objects, components and transforms.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() => Engine.Active().SelectMany(o => o.components.OfType<T>()).ToArray();

		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
		{
			// Any Object other than a GameObject fails this cast. Unity can also instantiate
			// components and assets.
			GameObject copy = Clone((GameObject)_original, null);
			copy.transform.position = _position;
			copy.transform.rotation = _rotation;
			Engine.Wake(copy.transform.Tree(false));
			return copy;
		}

		static GameObject Clone(GameObject _source, Transform _parent)
		{
			var copy = new GameObject(_source.name + (_parent == null ? "(Clone)" : "")) { layer = _source.layer, tag = _source.tag };
			copy.SetActive(_source.activeSelf);
			copy.transform.SetParent(_parent);
			copy.transform.localPosition = _source.transform.localPosition;
			copy.transform.localRotation = _source.transform.localRotation;
			foreach(var component in _source.components.Where(c => !(c is Transform)))
			{
				// A shallow copy: references to objects inside the source keep pointing at the
				// source. Unity points them at the matching copies instead.
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if(clone is MonoBehaviour behaviour) {behaviour.awoken = behaviour.started = false;}
				copy.components.Add(clone);
			}
			foreach(var child in _source.transform.children) {Clone(child.gameObject, copy.transform);}
			return copy;
		}

		/// <summary>
		/// Accepts only GameObjects, whereas Unity also destroys single components.
		/// </summary>
		public static void Destroy(Object _object, float _delay = 0) => Engine.Destroy((GameObject)_object, _delay);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool _includeInactive) => transform.Tree(_includeInactive).SelectMany(o => o.components.OfType<T>()).ToArray();

		public T GetComponentInParent<T>()
		{
			for(var parent = transform; parent != null; parent = parent.parent)
			{
				T found = parent.GetComponent<T>();
				if(found != null) {return found;}
			}
			return default;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public int layer;
		public string tag;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string _name)
		{
			name = _name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Only sets the flag. Unlike Unity, no OnEnable or OnDisable is called, and Awake waits
		/// for the next Step instead of running at once.
		/// </summary>
		public void SetActive(bool _value) => activeSelf = _value;

		public void SendMessage(string _method, object _value = null)
		{
			// A message that no script receives is dropped silently, unlike Unity's default, which
			// logs an error.
			foreach(var behaviour in components.OfType<MonoBehaviour>().ToList()) {Engine.Call(behaviour, _method, _value);}
		}

		public static GameObject Find(string _name) => Engine.Active().FirstOrDefault(o => o.name == _name);
		public static GameObject FindWithTag(string _tag) => Engine.Active().FirstOrDefault(o => o.tag == _tag);
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;

		public void SetParent(Transform _parent)
		{
			Vector3 keptPosition = position;
			Quaternion keptRotation = rotation;
			parent?.children.Remove(this);
			parent = _parent;
			parent?.children.Add(this);
			position = keptPosition;
			rotation = keptRotation;
		}

		public void LookAt(Transform _target)
		{
			if(_target != null) {LookAt(_target.position);}
		}

		public void LookAt(Vector3 _point)
		{
			Vector3 direction = _point - position;
			rotation = new Quaternion(Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg);
		}

		public Vector3 InverseTransformDirection(Vector3 _direction) => Quaternion.Inverse(rotation) * _direction;

		internal IEnumerable<GameObject> Tree(bool _includeInactive)
		{
			if(!_includeInactive && !gameObject.activeInHierarchy) {return Enumerable.Empty<GameObject>();}
			return children.ToList().SelectMany(c => c.Tree(_includeInactive)).Prepend(gameObject);
		}
	}
}
