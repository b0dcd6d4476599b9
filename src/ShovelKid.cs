/*
 * Drives the player character each frame. It reads player 0's Rewired input, turns it into forces
 * on the child Rigidbody2D, spawns dig tools and records the deepest milestone touched. The static
 * IsFlipped flag reverses movement, jump, rocket and aim directions, and UpdateFlipped eases
 * rotation and gravity toward it over totalFlipTime seconds. Update uses rb without a null check,
 * so Start must find a Rigidbody2D first.
 */
using DarkTonic.MasterAudio;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class ShovelKid : MonoBehaviour
{
	/// <summary>
	/// Statics outlive scene loads, which is why Restart clears this and the flags below.
	/// </summary>
	static public AccomplishmentEnum Accomplishment = AccomplishmentEnum.NOTHING;

	static public bool IsFlipped;
	static public bool HasRocketPack;
	public float moveForce = 10;
	public float jumpForce = 10;
	public float rocketForce = 10;
	public float maxSpeed = 10;
	float totalFlipTime = 1.5f;
	/// <summary>
	/// Equal to totalFlipTime means fully upright, and it counts down toward zero while flipped.
	/// </summary>
	float flipTime = 1.5f;

	public DigTool currentDigTool;
	int currentMoney = 0;

	Rigidbody2D rb;
	bool rocketOn = false;
	float lastDigTime = 0;
	// Use this for initialization
	void Start()
	{
		rb = GetComponentInChildren<Rigidbody2D>();
	}

	// Update is called once per frame
	void Update()
	{
		UpdateInput();
		UpdateFlipped();
		// Runs after UpdateInput, so forces added this frame are capped at maxSpeed.
		if(rb.velocity.magnitude > maxSpeed)
			rb.velocity = Vector3.ClampMagnitude(rb.velocity, maxSpeed);
	}

	void UpdateInput()
	{
		Player Player1 = ReInput.players.GetPlayer(0);

		if( Player1 != null )
		{
			Vector2 moveinput = new Vector2(Player1.GetAxis("MoveHorizontal"), 0);
			Vector2 aiminput = new Vector2(Player1.GetAxis("AimHorizontal"), Player1.GetAxis("AimVertical"));

			// Holding Jump with the pack thrusts every frame, but the loop sound starts only on
			// the first frame.
			if (HasRocketPack && Player1.GetButton("Jump")) {
				if(rocketOn == false){
					rocketOn = true;
					MasterAudio.PlaySound("SFX_RocketLoop");
				}
				Rocket ();
			} else if (Player1.GetButtonDown ("Jump")) {
				Jump ();
			}
			else if(rocketOn == true){
				rocketOn = false;
				MasterAudio.StopAllOfSound("SFX_RocketLoop");
			}
			if (Player1.GetButtonDown ("Interact")) {
				Interact ();
			}
			if (Player1.GetButton ("Dig")) {
				Dig (aiminput);
			}
			if (Player1.GetButtonDown ("Restart")) {
				Restart ();
			}
			Move (moveinput);
		}
	}

	void Restart(){
		Accomplishment = AccomplishmentEnum.NOTHING;
		HasRocketPack = false;
		IsFlipped = false;
		SceneManager.LoadScene("Earth");
	}

	void UpdateFlipped()
	{
		float mindeg = 0f;
		float maxdeg = 180f;

		float minGravity = 1f;
		float maxGravity = -1f;
		flipTime += Time.deltaTime * (IsFlipped?-1:1);
		flipTime = Mathf.Clamp (flipTime, 0, totalFlipTime);

		// With flipTime 0.75, percent is 0.5, which gives 90 degrees and gravity scale 0.
		float percent = flipTime / totalFlipTime;

		Vector3 euler = transform.eulerAngles;
		transform.rotation = Quaternion.Euler (euler.x, euler.y, Mathf.LerpAngle (maxdeg, mindeg, percent));

		rb.gravityScale = Mathf.Lerp (maxGravity, minGravity, percent);
	}

	void Jump()
	{
		rb.AddForce (Vector2.up * jumpForce * (IsFlipped ? -1 : 1));
	}

	void Rocket()
	{
		rb.AddForce (Vector2.up * rocketForce * (IsFlipped ? -1 : 1) * Time.deltaTime);
	}

	void Interact()
	{
		
	}

	void Dig(Vector3 dir)
	{
		dir.x = (IsFlipped ? -dir.x : dir.x);
		dir.y = (IsFlipped ? -dir.y : dir.y);

		float period = Time.time - lastDigTime;
		// Spawns at most one tool per rate seconds while Dig is held.
		if(currentDigTool != null && period > currentDigTool.rate)
		{
			lastDigTime = Time.time;
			DigTool tool = Instantiate(currentDigTool.transform, transform.position, Quaternion.identity).GetComponentInChildren<DigTool>();
			if(tool != null)
			{
				tool.spawned = true;

				Vector2 dir2 = dir;
				Vector2 dirNorm = dir2.normalized;

				Vector3 nextOrien = Vector3.zero;
				// The angle from straight down runs 0 to 180. The cross z equals -dirNorm.x, so
				// aiming left at (-1,0) turns 90 into 270.
				nextOrien.z = Vector2.Angle(dirNorm, Vector2.down);
				if(Vector3.Cross (dirNorm, Vector2.down).z > 0)
					nextOrien.z = 360 - nextOrien.z;
				Quaternion qua = Quaternion.identity;
				qua.eulerAngles = nextOrien;
				tool.transform.rotation = qua;
			}
		}
	}

	void Move(Vector3 dir)
	{
		dir.y = 0;
		dir.z = 0;

		dir.x = (IsFlipped ? -dir.x : dir.x);

		if (rb != null) 
		{
			rb.AddForce (dir*(moveForce*Time.deltaTime));
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
        Accomplishment curAccomplish = coll.gameObject.GetComponent<Accomplishment>();
        // Enum order makes only a deeper milestone replace the current one.
        if(curAccomplish != null && curAccomplish.value > Accomplishment)
        {
            Accomplishment = curAccomplish.value;
        }
	}
}
