using UnityEngine;

/// <summary>
/// A piece of road: from its origin along its z for length, width wide centred on its x.
/// </summary>
public class TerrainPart : MonoBehaviour
{
	public int IndexNumber;
	public float length;
	public float width;

	void OnEnable()
	{
		TerrainController.Parts.Add(this);
	}

	void OnDisable()
	{
		TerrainController.Parts.Remove(this);
	}
}
