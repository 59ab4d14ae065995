/*
 * Flies the attached object as a free camera: each frame the mouse turns it, the movement axes and
 * space move it, and shift sets the speed used on the next frame.
 */
using System;
using UnityEngine;

[Serializable]
public partial class flyControllerScript : MonoBehaviour
{
	public float lookSpeed;
	public float moveSpeed;
	public float movespeedB;
	float rotationX;
	float rotationY;

	public flyControllerScript()
	{
		this.lookSpeed = 15f;
		this.moveSpeed = 15f;
		this.movespeedB = 0.3f;
		this.rotationY = 270f;
	}

	public virtual void Start ()
	{
		Screen.lockCursor = true;
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		this.rotationX += Input.GetAxis("Mouse X") * this.lookSpeed;
		this.rotationY += Input.GetAxis("Mouse Y") * this.lookSpeed;
		// Pitch stays between straight down and straight up; the starting 270 becomes 90 on the
		// first frame.
		this.rotationY = Mathf.Clamp(this.rotationY, -90f, 90f);
		this.transform.localRotation = Quaternion.AngleAxis(this.rotationX, Vector3.up);
		this.transform.localRotation = this.transform.localRotation * Quaternion.AngleAxis(this.rotationY, Vector3.left);
		this.transform.position += this.transform.forward * this.moveSpeed * Input.GetAxis("Vertical");
		this.transform.position += this.transform.right * this.moveSpeed * Input.GetAxis("Horizontal");
		if (Input.GetKey("space"))
		{
			this.transform.position += this.transform.up * this.moveSpeed;
		}

		if (Input.GetKeyDown("o"))
		{
			// Jumps 70 units along world z, once per press.
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 70);
		}

		// Movement this frame already used the old speed, so the constructor's 15 applies only on
		// the first frame.
		if (Input.GetKey("left shift"))
		{
			this.moveSpeed = 0.7f;
		}
		else
		{
			this.moveSpeed = this.movespeedB;
		}
	}

	public virtual void Main ()
	{
	}
}
