/*
 * Runs a follow camera that stays a fixed distance behind the target's yaw and eases toward its
 * height plus an offset. It works in LateUpdate, so the target has already moved for the frame.
 * The target must be assigned, or every frame fails on target.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	
	public Transform target;
	public bool shouldTrack;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
 
	void LateUpdate() {
    
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
    
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
         
        // The blend factor is damping times frame time. For example, 3 × 0.016 gives 0.048, so
        // about 5% of the angle gap closes each frame at 60 fps. LerpAngle takes the short way
        // around 360.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        transform.position = target.position;
        // Steps back along the smoothed yaw. At yaw 0, the rotated forward vector is (0,0,1), so
        // the camera sits at target minus (0,0,10).
        transform.position -= currentRotation * Vector3.forward * distance;

        // The y set on the line above is overwritten with the smoothed height, so height follows
        // its own damping and not the target's y.
        transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
        
        transform.LookAt(target, Vector3.up);
		
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
