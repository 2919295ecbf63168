/*
 * Follows the player with the camera, driven by static settings in ChangeCameraSettings. Update
 * decides whether to follow from the player's position against xAxisStatic and yAxisStatic, and
 * FixedUpdate eases the camera toward the player and the target orthographic size. When it is not
 * following, the edge collider is enabled and the player is clamped inside the visible width. The
 * vertical offset flips when gravity is inverted.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Global/Camera/CameraFollowPlayer")]

public class CameraFollowPlayer : MonoBehaviour {

    private new Camera camera;
    private Vector3 smoothDampVel = Vector3.zero;
    private float smoothDampVelF;

    private PlayerBehaviour pbh;
    private Animator pAnim;

    private EdgeCollider2D eCol;
  
    [HideInInspector]
    public bool followPlayer;

    public GameObject Player;
    private float camOffsetYMnozilac = 1f;

    public float followSpeed;

    private Rigidbody2D plyRB;

    public static bool followPlayerStatic;

	// Use this for initialization
	void Start () {
        camera = GetComponent<Camera>();
        pbh = Player.GetComponent<PlayerBehaviour>();

        eCol = GetComponent<EdgeCollider2D>();

        plyRB = Player.GetComponent<Rigidbody2D>();

        if (Application.loadedLevel == 4) {
            ChangeCameraSettings.offsetY = 1.5f;
        }

        // Following needs both flags. A ticked followPlayer switches followPlayerStatic on at
        // start; otherwise it keeps the value other scripts gave it.
        if (followPlayer) {
            followPlayerStatic = true;
        }

        // When the saved checkpoint flag is set, the camera jumps straight to the checkpoint
        // position, with z at -10.
        if (PlayerPrefs.GetFloat("NePustajIskakanjeVise") == 1) {
            transform.position = CheckpointsGeneral.GetPositionFromPrefs() + new Vector3(0, 0, -10);
        }
	}
	
	// Update is called once per frame
	void Update () {

        // Following stops whenever the player is left of or below the static limits. While both
        // limits are still 0, any negative x or y stops it.
        if (Player.transform.position.x < ChangeCameraSettings.xAxisStatic || Player.transform.position.y < ChangeCameraSettings.yAxisStatic) {
            followPlayer = false;
        } else {
            followPlayer = true;
        }

        if (followPlayer && followPlayerStatic) {
            eCol.enabled = false;
        } else {
            // Half the visible width is orthographicSize times the aspect ratio. Size 3 on a
            // 1920x1080 screen gives 5.33, so the player is kept within 5.33 units of the camera's
            // x.
            float camHalfWidth = Camera.main.orthographicSize * Screen.width / Screen.height; ;
            float minX = transform.position.x - camHalfWidth;
            float maxX = transform.position.x + camHalfWidth;

            var pos = Mathf.Clamp(Player.transform.position.x, minX, maxX);
            Player.transform.position = new Vector3(pos, Player.transform.position.y, Player.transform.position.z);

            eCol.enabled = true;
        }
	}

    void FixedUpdate() {
        if (followPlayer && followPlayerStatic) {
            eCol.enabled = false;

            if (ChangeCameraSettings.oSize != 0) {
                camera.orthographicSize = Mathf.SmoothDamp(camera.orthographicSize, ChangeCameraSettings.oSize, ref smoothDampVelF, Time.deltaTime * ChangeCameraSettings.zSpeed);
            }

            // With normal gravity the offset points up and the follow runs at followSpeed.
            // Otherwise the offset is negated once the player stands on inverted ground, and the
            // follow runs at a third of the speed. The multiplier keeps its last value between
            // frames.
            if (plyRB.gravityScale == 1) {
                camOffsetYMnozilac = 1f;

                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, Player.transform.position.y + ChangeCameraSettings.offsetY, transform.position.z), Time.deltaTime * followSpeed);
            } else {
                if (pbh.GroundedInverted()) {
                    camOffsetYMnozilac = -1f;
                }

                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, Player.transform.position.y + (ChangeCameraSettings.offsetY * camOffsetYMnozilac), transform.position.z), Time.deltaTime * (followSpeed / 3));
            }

            // The horizontal follow runs at five times followSpeed, much tighter than the vertical
            // one.
            transform.position = Vector3.Lerp(transform.position, new Vector3(Player.transform.position.x, transform.position.y, transform.position.z), Time.deltaTime * (followSpeed * 5));
        } else {
            eCol.enabled = true;
        }
    }
}
