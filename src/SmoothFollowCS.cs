using UnityEngine;

public class SmoothFollowCS : MonoBehaviour {
    // The target we are following
    public Transform target;
    public Transform 변곡;
    
    // The distance in the x-z plane to the target 
    public float distance = 10.0f;
    // the height we want the camera to be above the target
    public float height = 5.0f;
    // How much we 
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    private float 감쇠 = 0.2f;    
    private float 강도 = 2f;

    private float maxTargetX = 0;
    private float shakeTime;    
    Vector3 shakeOrigin;
        
    /// <summary>
    /// Lasts 0.5 / 강도 seconds of game time, 0.25 s with the defaults, and jitters around the
    /// position at call time.
    /// </summary>
    public void Shake()
    {
        shakeTime = 0.5f;

        shakeOrigin = transform.position;        
    }

    void LateUpdate () {
        // Early out if we don't have a target
        if (null == target)
            return;

        // While paused (deltaTime 0) the shake stops rather than jittering forever.
        if (shakeTime > 0f && Time.deltaTime > 0f)
        {
            // Sets localPosition from a world-space origin; these match only when the camera has
            // no parent.
            transform.localPosition = (shakeOrigin + Random.insideUnitSphere * 감쇠);

            shakeTime -= Time.deltaTime * 강도;
            return;
        }
        // Also clears any negative remainder from the last shake step.
        shakeTime = 0f;

        if (target.position.x > maxTargetX)
        {
            maxTargetX = target.position.x;
        } 

		// Calculate the current rotation angles
		Vector3 currentPosition = target.position;

		// 목표지의 각도
        float wantedRotationAngle = target.eulerAngles.y;
        // With Lerp factor damping*deltaTime, height closes about 2 × 0.016 ≈ 3% of the gap per 60
        // fps frame.
        float wantedHeight = currentPosition.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

        
		// Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);// lerp
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping*Time.deltaTime);// lerp

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		Vector3 position = currentPosition;
        // vector3 def. forward = Vector3(0, 0, 1);
        position -= currentRotation * Vector3.forward * distance;
        
		// Set the height of the camera
		position.y = currentHeight;

        transform.position = position;
		
		// Always look at the target
        if (null == 변곡)
        {
            transform.LookAt(currentPosition);
        }
        else
        {
            transform.rotation = 변곡.rotation;
        }
	}
}
