/*
 * Drives a two-wheeled car through its wheel motors and throws its ragdoll out. Start reads the
 * speed and eject power from CarsManager and sets the motors, RunOn and RunOff switch them, and
 * Eject turns the car's speed into a push on the ragdoll. While the ragdoll is inactive, Update
 * keeps it at the car's position, and the car body stays rotation-locked until it first moves fast
 * enough.
 */
using UnityEngine;

public class Car : MonoBehaviour 
{
	public ParticleSystem particleSmoke;
	public WheelJoint2D wheelJoint1;
	public WheelJoint2D wheelJoint2;	
	public Ragdoll ragdoll;
	
	[Header("Bodies")]
	public Rigidbody2D bodyCar;
	public Rigidbody2D bodyWheel1;
	public Rigidbody2D bodyWheel2;
	
	private Vector2 prevPos;
	
	[Header("Params")]
	public float[] transmissionsSpeed;
	public float[] transmissionsMotor;
	public int lastIndexTransmission;
	public int speed;
	
	private int carSpeed;
	private int ejectPower;
	
	void Start () 
	{	
		ragdoll.DisablePhysic();
		prevPos = transform.position;
		lastIndexTransmission = 0;
		carSpeed = CarsManager.instance.GetCurrentCarParamValue(ParamCarType.SpeedCar);
		ejectPower = CarsManager.instance.GetCurrentCarParamValue(ParamCarType.EjectPower);
		Debug.Log("carSpeed = " + carSpeed);
		Debug.Log("ejectPower = " + ejectPower);
		SetMotorForce(carSpeed);
		bodyCar.freezeRotation = true;
	}
	
	public void RefreshForShop()
	{
		particleSmoke.Stop();
		RefreshForMainMenu();
	}
	
	public void RefreshForMainMenu()
	{
		bodyCar.bodyType = RigidbodyType2D.Static;
		bodyWheel1.bodyType = RigidbodyType2D.Static;
		bodyWheel2.bodyType = RigidbodyType2D.Static;			
	}
	
	/// <summary>
	/// JointMotor2D is a struct, so each motor is copied, changed and assigned back. useMotor is
	/// read first and written back afterwards, so the on/off state from RunOn/RunOff survives.
	/// </summary>
	void SetMotorForce(float value)
	{
		bool useMotor1 = wheelJoint1.useMotor;
		bool useMotor2 = wheelJoint2.useMotor;		
		JointMotor2D motor1 = wheelJoint1.motor;	
		JointMotor2D motor2 = wheelJoint2.motor;	
		motor1.motorSpeed = -value;
		motor2.motorSpeed = -value;
		wheelJoint1.motor = motor1;
		wheelJoint2.motor = motor2;
		wheelJoint1.useMotor = useMotor1;
		wheelJoint2.useMotor = useMotor2;
	}
	
	void FixedUpdate() 
	{
	}
		
	void Update() 
	{
		if (!ragdoll.gameObject.activeSelf)
		{
			ragdoll.transform.position = transform.position;
		}
		
		// Moving 0.1 units in a 0.02 s frame gives 0.1 / 0.02 * 2 = 10, above 5, which unlocks
		// rotation for good.
		speed = (int)(Vector2.Distance(prevPos, transform.position) / Time.deltaTime*2); //1/2 units per second
		
		if (speed > 5)
		{
			bodyCar.freezeRotation = false;
		}
		
		prevPos = transform.position;
	}
	
	public void RunOn()
	{
		wheelJoint1.useMotor = true;
		wheelJoint2.useMotor = true;
	}
	
	public void RunOff()
	{
		wheelJoint1.useMotor = false;
		wheelJoint2.useMotor = false;
	}
	
	public void Eject(float angle)
	{
		ragdoll.EnablePhysic(string.Empty);
		Rigidbody2D rb2d = GetComponent<Rigidbody2D>();
		
		Vector2 force = new Vector2(Mathf.Cos(angle*Mathf.Deg2Rad), Mathf.Sin(angle*Mathf.Deg2Rad));		
		float distance = Vector2.Distance(Vector2.zero, rb2d.velocity);			
		// At angle 0 and speed 10 the force is (12, 0) before scaling by ejectPower, because the
		// 0.2 adds an extra +x push in proportion to speed.
		force.x = (force.x + 0.2f)*distance;
		force.y = force.y*distance;
		
		ragdoll.AddForceToAll(force*ejectPower);
		
		RunOff();
	}
}
