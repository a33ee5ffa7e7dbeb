using UnityEngine;

/// <summary>
/// Shifts a 3D prop in a scene by a fixed correction whenever it is placed; its base position is
/// where it was placed, before the correction.
/// </summary>
public class InScene3DPropCorrection : MonoBehaviour
{
	/// <summary>
	/// The shift added to the placed position.
	/// </summary>
	public Vector3 Correction;
	
	private bool corrected;
	private Vector3 basePosition;
	private Vector3 correctedPosition;
	
	/// <summary>
	/// Corrects a new placement: a position other than the last corrected one.
	/// </summary>
	public void Update()
	{
		if (!corrected || transform.position != correctedPosition)
		{
			basePosition = transform.position;
			transform.position = basePosition + Correction;
			correctedPosition = transform.position;
			corrected = true;
		}
	}
	
	/// <summary>
	/// The position without the correction.
	/// </summary>
	public Vector3 GetBasePosition()
	{
		if (corrected && transform.position == correctedPosition)
			return basePosition;
		
		return transform.position;
	}
}
