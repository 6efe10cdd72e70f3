using UnityEngine;

/// <summary>
/// First-person player: walks its CharacterController with gravity and jumps, turns the body for
/// yaw and the camera for pitch, sways the aim while zoomed and kicks the view on a shot.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class FPSController : MonoBehaviour
{
    [System.Serializable]
    public class Motor
    {
        public CharacterController controller;
        public float walkSpeed = 4f;
        public float runSpeed = 8f;
        public float jumpSpeed = 5f;
        public float gravity = 20f;
    }

    public Motor motor = new Motor();
    public Transform cameraTransform;

    public float sensitivityX = 1f;
    public float sensitivityY = 1f;
    public float sensitivityXMult = 1f;
    public float sensitivityYMult = 1f;
    public float minimumY = -80f;
    public float maximumY = 80f;

    public bool Noise;
    public float noiseX;
    public float noiseY;

    /// <summary>
    /// Movement input: x strafes, z walks forward.
    /// </summary>
    public Vector3 direction;
    public bool running;
    /// <summary>
    /// Last frame's change of pitch (x) and yaw (y), which the weapon sways by.
    /// </summary>
    public Vector2 rotationDif;

    float yaw;
    float pitch;
    float lookX;
    float lookY;
    float verticalSpeed;
    bool jump;

    void Awake()
    {
        motor.controller = GetComponent<CharacterController>();
    }

    void Start()
    {
        sensitivityX = sensitivityY = PlayerPrefsHelper.GetFloat("Sensivity", sensitivityX);
        yaw = transform.localEulerAngles.y;
    }

    public void Look(float x, float y)
    {
        lookX = x;
        lookY = y;
    }

    public void Jump()
    {
        jump = true;
    }

    /// <summary>
    /// Kicks the view up by power degrees.
    /// </summary>
    public void Stun(float power)
    {
        pitch = Mathf.Clamp(pitch - power, minimumY, maximumY);
    }

    void Update()
    {
        float dYaw = lookX * sensitivityX * sensitivityXMult;
        float dPitch = -lookY * sensitivityY * sensitivityYMult;
        if (Noise)
        {
            dYaw += (Mathf.PerlinNoise(Time.time, 0f) - 0.5f) * noiseX * Time.deltaTime;
            dPitch += (Mathf.PerlinNoise(0f, Time.time) - 0.5f) * noiseY * Time.deltaTime;
        }
        yaw += dYaw;
        float newPitch = Mathf.Clamp(pitch + dPitch, minimumY, maximumY);
        rotationDif = new Vector2(newPitch - pitch, dYaw);
        pitch = newPitch;
        transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
        if (cameraTransform)
            cameraTransform.localRotation = Quaternion.Euler(pitch, 0f, 0f);

        Vector3 move = transform.TransformDirection(Vector3.ClampMagnitude(direction, 1f)) * (running ? motor.runSpeed : motor.walkSpeed);
        if (motor.controller.isGrounded)
        {
            verticalSpeed = -1f;
            if (jump)
                verticalSpeed = motor.jumpSpeed;
        }
        jump = false;
        verticalSpeed -= motor.gravity * Time.deltaTime;
        motor.controller.Move((move + Vector3.up * verticalSpeed) * Time.deltaTime);
    }
}
