/*
 * Places the character's hands and elbows with Animator IK on the target transforms. Update turns
 * a steering angle into left and right lean amounts. OnAnimatorIK then applies the per-side
 * weights to the hand positions, hand rotations and elbow hints on each IK pass.
 */
using UnityEngine;

public class Hands : MonoBehaviour
{
	private Animator animator;
	public RoarCar car;
	public Transform leftHandTarget;
	public Transform handPoint1;
	public Transform handPoint2;
	public Transform handPoint3;
	public Transform handPoint4;
	public Transform rightHandTarget;
	public Transform handPoint5;
	public Transform handPoint6;
	public Transform handPoint7;
	public Transform handPoint8;
	public Transform leftElbowHint;
	public Transform rightElbowHint;
	private float leftWeight = 1f;
	private float rightWeight = 1f;
	private float steerAngle = 0f;
	private float leftLean = 0f;
	private float rightLean = 0f;
	private float extraLean = 0f;
	private Quaternion rightHandRotation;
	private Vector3 rightHandPosition;
	private Quaternion leftHandRotation;
	private Vector3 leftHandPosition;
	private Quaternion savedRotation3;
	private Vector3 savedPosition3;
	private Quaternion savedRotation4;
	private Vector3 savedPosition4;
	private Quaternion savedRotation5;
	private Vector3 savedPosition5;
	private Quaternion savedRotation6;
	private Vector3 savedPosition6;
	
	private void Start ()
	{
		animator = GetComponent<Animator>();
		// Caches the targets' starting local poses when the component starts.
		rightHandRotation = rightHandTarget.localRotation;
		rightHandPosition = rightHandTarget.localPosition;
		leftHandRotation = leftHandTarget.localRotation;
		leftHandPosition = leftHandTarget.localPosition;
	}
	
	private void Update ()
	{
		// The angle is clamped to ±340 before the leans are derived from it.
		steerAngle = 0f;
		if(steerAngle < -340f)
		{
			steerAngle = -340f;
		}
		if(steerAngle > 340f)
		{
			steerAngle = 340f;
		}
		// Left lean grows as the steering angle goes negative and is clamped to 0–60. For example,
		// −100 gives 60. Past −190 the offset changes to 280, so −250 gives −30, which is clamped
		// to 0, and −320 gives 40.
		leftLean = -steerAngle - 40f;
		if(steerAngle < -190f)
		{
			leftLean = -steerAngle - 280f;
		}
		if(leftLean < 0f)
		{
			leftLean = 0f;
		}
		if(leftLean > 60f)
		{
			leftLean = 60f;
		}
		// This mirrors the left side: 100 gives 60, 250 gives 0 and 320 gives 40.
		rightLean = steerAngle - 40f;
		if(steerAngle > 190f)
		{
			rightLean = steerAngle - 280f;
		}
		if(rightLean < 0f)
		{
			rightLean = 0f;
		}
		if(rightLean > 60f)
		{
			rightLean = 60f;
		}
	}
	
	private void FixedUpdate ()
	{
	}
	
	/// <summary>
	/// Called by Unity during the IK pass. A weight of 1 pulls the hand fully onto its target, and
	/// 0 leaves the animated pose unchanged.
	/// </summary>
	private void OnAnimatorIK ()
	{
		animator.SetIKHintPositionWeight(AvatarIKHint.LeftElbow, leftWeight);
		animator.SetIKHintPositionWeight(AvatarIKHint.RightElbow, rightWeight);
		animator.SetIKHintPosition(AvatarIKHint.LeftElbow, leftElbowHint.position);
		animator.SetIKHintPosition(AvatarIKHint.RightElbow, rightElbowHint.position);
		animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, leftWeight);
		animator.SetIKPositionWeight(AvatarIKGoal.RightHand, rightWeight);
		animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandTarget.position);
		animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandTarget.position);
		animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, leftWeight);
		animator.SetIKRotationWeight(AvatarIKGoal.RightHand, rightWeight);
		animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandTarget.rotation);
		animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandTarget.rotation);
	}
}
