// Stand-in for UnityEngine.Gyroscope: keeps its enabled flag.
namespace UnityEngine
{
	public class Gyroscope
	{
		public bool enabled { get; set; }
	}
}
