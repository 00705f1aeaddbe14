// Stand-in for UnityEngine.Vector2: a 2D vector.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2})", x, y);
		}
	}
}
