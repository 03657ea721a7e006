/*
 * Animates a segmented dragon. Start collects a chain of bones. Every frame, each bone is snapped
 * to the dragon's stripe within the terrain piece under it and bobbed upward by a phase-shifted
 * sine, so the body ripples. For dragons that cross the road, the terrain piece is the parent
 * object and no snapping happens. When the player comes within acrossStartMovingFarness, a
 * ConstantMotion component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragonController : MonoBehaviour {
    public class BoneJoint
    {
        public Transform Bone { get; set; }
        public Vector3 StartingPosition { get; set; }
        public Quaternion StartingRotation { get; set; }
        public float Randomize { get; set; }
    }

    List<BoneJoint> bones;
    BoneJoint mouth;

	// Configured in menu.
    public int bonesCount;
	public float acrossStartX;
	public float acrossStartMovingFarness;
	[HideInInspector]
	public int stripe = 0;

	public float amplitude;
	public float frequency;
	public float conciseness;
    
	public bool IsAcross
	{
		get
		{
			return this.GetComponent<Obstacle>().Type == Obstacle.ObstacleType.DragonRight ||
				this.GetComponent<Obstacle>().Type == Obstacle.ObstacleType.DragonLeft;
		}
	}

    private static readonly Vector3 BoneDelta = new Vector3(0, -5, 0); // Vector between Bone's origin and bone's head

	void Start () {
		bones = new List<BoneJoint>();
		Transform model = transform.FindChild("ModelHolder").GetChild(0);

		// Head detection
		Transform head = (model.GetChild(0).GetChildCount() > 0 ? model.GetChild(0).GetChild(0) : model.GetChild(0));
		if (head == null)
		{
			Debug.Log("Bone01 not found!");
			Debug.Break();
		}

		mouth = new BoneJoint
					{
						Bone = head,
						StartingPosition = head.localPosition,
						Randomize = Random.value
					};

		for (int i = 0; i < bonesCount; i++)
		{
			// Each later bone is the first child of the one before it, so bonesCount follows a
			// single branch down the hierarchy and must not be larger than its depth.
			Transform child = i == 0 ? head : bones[i - 1].Bone.GetChild(0);
			if (child == null)
			{
				Debug.Break();
			}
			bones.Add(new BoneJoint
		          	{
		          		Bone = child,
						StartingPosition = child.localPosition,
						StartingRotation = child.rotation,
		          		Randomize = Random.value
		          	});
		}
	}
	
	/// <summary>
	/// Gives a value from 0 to 1. For example, at Time.time 1 with frequency 2 and conciseness 0.5,
	/// bone 0 gets |sin 2| ≈ 0.91, while bone 2 gets a shift of -1 and so |sin 0| = 0.
	/// </summary>
	float Coefficient(float phaseShift, float freq){
		return Mathf.Pow(Mathf.Abs(Mathf.Sin((Time.time + phaseShift) * freq)), 1f);
	}

	Vector3 GetLocalPositionInTerrainPart(BoneJoint bone)
	{
		TerrainPart terrain = IsAcross ? transform.parent.GetComponent<TerrainPart>() : TerrainController.GetCurrentTerrainPart(bone.Bone, BoneDelta);

		if (terrain == null)
		{
			return Vector3.zero;
		}
		return terrain.transform.InverseTransformPoint(bone.Bone.position);
	}

	void SetXLocallyInTerrainPart(BoneJoint bone, float x, int headIndex)
	{
		if(IsAcross)
		{
			return;
		}

		TerrainPart terrain = TerrainController.GetCurrentTerrainPart(bone.Bone, BoneDelta);

		// HEAD
		
		if (ReferenceEquals(bone, bones[0]))
		{
			
			transform.parent = terrain.transform;
			transform.localRotation = Quaternion.identity;
			// The whole dragon is moved into the head's terrain piece with no local rotation and x
			// set to stripe times stripeWidth; stripe 2 with width 3 gives x 6.
			transform.localPosition = new Vector3(stripe*PersonController.Instance.stripeWidth, transform.localPosition.y,
			                                      transform.localPosition.z);
		}
		

		if (terrain == null)
		{
			return;
		}

		Transform parent = terrain.transform;
		Vector3 restPos = parent.InverseTransformPoint(bone.Bone.position);

		restPos = new Vector3(x, restPos.y, restPos.z);

		// Only x is replaced, and y and z in terrain space stay as they were, so the bone moves
		// sideways onto the stripe.
		bone.Bone.position = parent.TransformPoint(restPos);
	}

	// Update is called once per frame
	void Update () {
		TerrainPart terrain = IsAcross ? transform.parent.GetComponent<TerrainPart>() : TerrainController.GetCurrentTerrainPart(bones[0].Bone, BoneDelta);
		for(int i = 0; i < bones.Count; i++){
		    float c = Coefficient(i * -conciseness, frequency);

			if(terrain == null)
			{
				continue;
			}

		    SetXLocallyInTerrainPart(bones[i], stripe*PersonController.Instance.stripeWidth, terrain.IndexNumber);
		    
			// y stays between the starting height and that height plus amplitude, because the
			// coefficient is never negative.
			bones[i].Bone.localPosition = new Vector3(bones[i].Bone.localPosition.x,
                                                      bones[i].StartingPosition.y + amplitude * c,
			                                          bones[i].Bone.localPosition.z);
		}

		// The mouth joint shares the head transform with bones[0], so this puts the head back at
		// its starting local position after the loop has moved it.
		mouth.Bone.localPosition = mouth.StartingPosition;

		// Nothing in this class disables ConstantMotion again, so the motion keeps going after the
		// player moves away.
		if(Vector3.Distance(transform.position, PersonController.Instance.transform.position) <= acrossStartMovingFarness)
		{
			GetComponent<ConstantMotion>().enabled = true;
		}
	}
}
