// Small replacement for the iTween animation library, written from what VicinityCheck calls: paths
// of nodes held by iTweenPath components, and points along them.
using System.Collections.Generic;

namespace UnityEngine
{
	// A component holding the nodes of a path named after its object.
	public class iTweenPath : MonoBehaviour
	{
		public List<Vector3> nodes = new List<Vector3>();

		public static Vector3[] GetPath(string requestedName)
		{
			GameObject holder = GameObject.Find(requestedName);
			iTweenPath path = holder == null ? null : holder.GetComponent<iTweenPath>();
			return path == null ? null : path.nodes.ToArray();
		}
	}

	public class iTween
	{
		// The point at that fraction of the path's length, percent held to 0..1.
		public static Vector3 PointOnPath(Vector3[] path, float percent)
		{
			float length = 0;
			for (int i = 1; i < path.Length; i++)
				length += Vector3.Distance(path[i - 1], path[i]);
			float left = System.Math.Max(0, System.Math.Min(1, percent)) * length;
			for (int i = 1; i < path.Length; i++)
			{
				float step = Vector3.Distance(path[i - 1], path[i]);
				if (left <= step && step > 0)
					return path[i - 1] + (path[i] - path[i - 1]) * (left / step);
				left -= step;
			}
			return path[path.Length - 1];
		}

		public static void PutOnPath(GameObject target, Vector3[] path, float percent)
		{
			target.transform.position = PointOnPath(path, percent);
		}

		// Nothing here starts a tween, so there is none running to pause.
		public static void Pause()
		{
		}
	}
}
