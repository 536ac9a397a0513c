/*
 * Places, drags, bins and respawns one piece of garbage, setting its transform, collider and
 * rigidbody together for each state.
 */
using DG.Tweening;
using UnityEngine;

public class GarbageController : MonoBehaviour
{
	[SerializeField] private Rigidbody rigidbody;
	[SerializeField] private Collider collider;
	[SerializeField] private GarbageType garbageType;

	public GarbageType GarbageType => garbageType;

	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	/// <summary>
	/// Velocities are cleared after the move, so motion from before does not carry into the new
	/// spawn.
	/// </summary>
	public void ReSpawn(Vector3 spawnPosition, Quaternion rotation)
	{
		Transform thisTransform = transform;
		thisTransform.position = spawnPosition;
		thisTransform.rotation = rotation;
		ResetAllVelocityOfRigidbody();

		SetActive(true);
	}
	
	public void SetDragState(bool isDrag)
	{
		// Dragging turns off the collider and gravity, and releasing turns them back on.
		bool isNonDrag = !isDrag;
		transform.rotation = Quaternion.identity;
		collider.enabled = isNonDrag;
		rigidbody.useGravity = isNonDrag;
		ResetAllVelocityOfRigidbody();
	}

	public void SnapTriggerBin(Vector3 binSnapPosition)
	{
		transform.position = binSnapPosition;
		transform.rotation = Quaternion.identity;
		// Gravity and velocity are left as they were.
		collider.enabled = false;
	}

	public void ResetPositionToTrough()
	{
		Vector3 thisPosition = transform.position;
		// Keeps x and sets y to 4 and z to 0.
		transform.position = new Vector3(thisPosition.x, 4, 0);
	}
	
	private void ResetAllVelocityOfRigidbody()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}
}
