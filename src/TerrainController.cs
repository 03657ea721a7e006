using UnityEngine;
using System.Collections.Generic;

public static class TerrainController
{
	/// <summary>
	/// The road parts that are on.
	/// </summary>
	public static readonly List<TerrainPart> Parts = new List<TerrainPart>();

	/// <summary>
	/// The road part under the point delta away from target (in target's space), null where there
	/// is none.
	/// </summary>
	public static TerrainPart GetCurrentTerrainPart(Transform target, Vector3 delta)
	{
		Vector3 point = target.TransformPoint(delta);

		foreach (TerrainPart part in Parts)
		{
			Vector3 local = part.transform.InverseTransformPoint(point);
			if (Mathf.Abs(local.x) <= part.width / 2f && local.z >= 0f && local.z < part.length)
				return part;
		}
		return null;
	}
}
