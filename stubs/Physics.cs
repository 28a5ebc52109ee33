// Stand-in for Unity (not Unity itself): vectors, the camera, rays and box colliders, with only the
// members that the game's scripts call and the scene builder needs.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}//Vector2.

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public void Normalize()
		{
			float length = magnitude;
			if (length > 0)
			{
				this = this * (1 / length);
			}
		}

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}//Vector3.

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}//Quaternion.

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Min(float a, float b) => a < b ? a : b;

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}//Mathf.

	/// <summary>One screen unit is one world unit, measured from the camera's position; rays go along +z.</summary>
	public class Camera : Component
	{
		public static Camera main => Engine.All<Camera>().FirstOrDefault();

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + position;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward);
		}
	}//Camera.

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}//Ray.

	public struct RaycastHit
	{
		public Vector3 point;
	}//RaycastHit.

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}//RaycastHit2D.

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}//BoxCollider.

	public class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}//Collider2D.

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}//BoxCollider2D.

	public static class Physics
	{
		/// <summary>The nearest box of an active object under the ray; rays go along z, so a box is met at its near face.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = Mathf.Infinity;
			foreach (BoxCollider box in Engine.All<BoxCollider>())
			{
				Vector3 centre = box.transform.position;
				float distance = Reach(ray, centre, box.size, centre.z - box.size.z / 2);
				if (distance < nearest)
				{
					nearest = distance;
					hitInfo.point = ray.origin + ray.direction * distance;
				}
			}
			return nearest < Mathf.Infinity;
		}

		/// <summary>How far along the ray it meets the plane at z within the box's x and y, or Infinity.</summary>
		internal static float Reach(Ray ray, Vector3 centre, Vector2 size, float z)
		{
			float distance = (z - ray.origin.z) / ray.direction.z;
			Vector3 point = ray.origin + ray.direction * distance;
			bool inside = Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
			return distance >= 0 && inside ? distance : Mathf.Infinity;
		}
	}//Physics.

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		/// <summary>The nearest enabled box Collider2D of an active object under the ray, each lying flat at its object's z.</summary>
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (BoxCollider2D box in Engine.All<BoxCollider2D>().Where(box => box.enabled))
			{
				Vector3 centre = box.transform.position;
				float along = Physics.Reach(ray, centre, box.size, centre.z);
				if (along < distance)
				{
					distance = along;
					hit.collider = box;
				}
			}
			return hit;
		}
	}//Physics2D.
}
