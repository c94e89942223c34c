// Stand-in for the Unity engine, not the engine: colliders, overlap queries, rigidbodies with no
// simulation, and a navigation agent that walks straight to its destination on the ground plane.
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal abstract Vector3 ClosestPoint(Vector3 _point);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 ClosestPoint(Vector3 _point)
		{
			Vector3 offset = _point - transform.position;
			return offset.magnitude <= radius ? _point : transform.position + offset.normalized * radius;
		}
	}

	// Boxes are axis-aligned: their turn is not taken into account.
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 ClosestPoint(Vector3 _point)
		{
			Vector3 low = transform.position - size / 2, high = transform.position + size / 2;
			return new Vector3(System.Math.Clamp(_point.x, low.x, high.x), System.Math.Clamp(_point.y, low.y, high.y), System.Math.Clamp(_point.z, low.z, high.z));
		}
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 _center, float _radius, int _layerMask)
		{
			return Engine.Colliders().Where(c => (_layerMask & 1 << c.gameObject.layer) != 0 && (c.ClosestPoint(_center) - _center).magnitude <= _radius).ToArray();
		}

		internal static bool Touching(Collider a, Collider b)
		{
			Vector3 point = a.ClosestPoint(b.transform.position);
			return (b.ClosestPoint(point) - point).magnitude < 0.0001f;
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1;

		public void AddForce(Vector3 _force, ForceMode _mode = ForceMode.Force)
		{
			velocity += _mode == ForceMode.Impulse ? _force / mass : _force * Time.deltaTime / mass;
		}

		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
	}

	public class NavMeshAgent : Behaviour
	{
		public bool updateRotation = true;
		public bool updatePosition = true;
		public float speed = 3.5f;
		public float stoppingDistance;
		bool stopped;
		Vector3 destination;

		Vector3 Path
		{
			get
			{
				Vector3 path = destination - transform.position;
				path.y = 0;
				return path;
			}
		}

		public float remainingDistance => Path.magnitude;
		public Vector3 desiredVelocity => stopped || remainingDistance <= stoppingDistance ? Vector3.zero : Path.normalized * speed;

		public bool SetDestination(Vector3 _target)
		{
			destination = _target;
			// Always reports success. Unity returns false when the destination cannot be
			// requested.
			return true;
		}

		public void Stop() => stopped = true;
		public void Resume() => stopped = false;

		internal void Walk(float _deltaTime)
		{
			if(enabled && updatePosition) {transform.position += desiredVelocity * Mathf.Min(_deltaTime, (remainingDistance - stoppingDistance) / speed);}
		}
	}
}
