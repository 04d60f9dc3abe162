/*
 * Supplies one static helper that samples a smooth curve through a list of waypoints.
 */
using UnityEngine;

public class PathHelper
{
	/// <summary>
	/// 把路点连成平滑曲线(Catmull-Rom)：每两个路点之间取n个点，经过每个路点，首尾为第一个和最后一个路点
	/// </summary>
	public static Vector3[] PathList(Vector3[] nodes, int n)
	{
		if (nodes.Length < 2)
			return (Vector3[])nodes.Clone();

		int nLast = nodes.Length - 1;
		// Each segment gives n points, starting at its own node, and the last slot takes the final
		// node. For example, 4 nodes and n = 10 give 3 × 10 + 1 = 31 points.
		Vector3[] list = new Vector3[nLast * n + 1];
		for (int i = 0; i < nLast; i++)
		{
			// The end segments reuse the endpoint in place of the missing neighbour, so the first
			// and last pieces still have four control points.
			Vector3 p0 = nodes[i == 0 ? 0 : i - 1];
			Vector3 p1 = nodes[i];
			Vector3 p2 = nodes[i + 1];
			Vector3 p3 = nodes[i + 1 == nLast ? nLast : i + 2];
			for (int j = 0; j < n; j++)
			{
				float t = (float)j / n;
				float t2 = t * t, t3 = t2 * t;
				list[i * n + j] = 0.5f * ((2f * p1) + (p2 - p0) * t
					+ (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2
					+ (3f * p1 - p0 - 3f * p2 + p3) * t3);
			}
		}
		list[nLast * n] = nodes[nLast];
		return list;
	}
}
