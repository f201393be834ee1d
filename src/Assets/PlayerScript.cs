/*
 * Drives a third-person character: the owning client reads input each physics step and sends
 * vertical and horizontal motion to the server, which applies it through the CharacterController.
 * Gravity accumulates in verticalVelocity and is applied locally on non-server owners as well as
 * on the server. Movement turns toward the input direction relative to the main camera, and the
 * owner's Cinemachine camera gets top priority.
 */
using Cinemachine;
using Unity.Netcode;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class PlayerScript : NetworkBehaviour {


    [SerializeField]private CinemachineFreeLook myCamera;
    public float verticalVelocity;
    private Transform cam;
    private float horizontal;
    private float vertical;

    public float gravity = -15.0f;
    float speed = 10f;
    float turnSmoothness = 0.1f;

    bool isGrounded;

    CharacterController player;
    float camY;
    float targetangle;
    float turnSmoothVelocity;

    Vector3 moveDir;

    float eulerangle;


    private void OnEnable() {
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Transform>();
    }

    private void Start() {
        if (IsOwner) {
            myCamera.Priority = 100;
            eulerangle = transform.eulerAngles.y ;
        }
        player = GetComponent<CharacterController>();
    }

    private void FixedUpdate() {
        if (!IsOwner) { return; }
        HandleGravity();
        GroundCheck();
        Move();
    }

    [ServerRpc]
    void RotateServerRpc(float angle) {
        transform.rotation =  Quaternion.Euler(0f, angle, 0f);
    }
    void HandleGravity() {
        // While grounded and falling, a small negative value keeps the controller pressed down
        // instead of letting speed build up.
        if (isGrounded && verticalVelocity < 0) {
            verticalVelocity = -0.1f;
        }
        verticalVelocity += gravity * Time.fixedDeltaTime;
        // A non-server owner also moves its own copy so it falls without waiting; a host skips
        // this because the RPC already runs on the same instance.
        if (!IsServer) { player.Move(new Vector3(0, verticalVelocity, 0) * Time.fixedDeltaTime); }
        JumpAndGravityServerRpc(new Vector3(0, verticalVelocity, 0) * Time.fixedDeltaTime);
    }

    [ServerRpc]
    void JumpAndGravityServerRpc(Vector3 verticalVelocity) {
        player.Move(new Vector3(0f, verticalVelocity.y, 0f));
    }

    void GroundCheck() {
        isGrounded = player.isGrounded;
    }

    void Move() {

        horizontal = Input.GetAxisRaw("Horizontal");
        vertical = Input.GetAxisRaw("Vertical");
        Vector3 direction = new Vector3(horizontal, 0f, vertical).normalized;

        

        if (direction.magnitude > 0.1f) {
            camY = cam.eulerAngles.y;
            // Atan2(x, z) turns input into a heading, e.g. input (1, 0) gives 90 degrees, then the
            // camera's yaw is added.
            targetangle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg + camY;
            float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetangle, ref turnSmoothVelocity, turnSmoothness);
            transform.rotation = Quaternion.Euler(0f, angle, 0f);
            RotateServerRpc(angle);
            moveDir = Quaternion.Euler(0f, angle, 0f) * Vector3.forward;
            MoveServerRpc(moveDir * speed * Time.fixedDeltaTime);
        }
    }
    [ServerRpc]
    void MoveServerRpc(Vector3 moveDir) {
        moveDir.y = 0f;
        // Each step is capped at speed times the fixed timestep, e.g. 10 × 0.02 = 0.2 units with
        // Unity's default 0.02 s step.
        player.Move(Vector3.ClampMagnitude(moveDir, speed * Time.fixedDeltaTime));
    }
}
