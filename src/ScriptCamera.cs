/*
 * A single follow camera for the player that Tab switches between first and third person, also
 * hiding or showing the player's model. Awake keeps only the first live instance. Start caches the
 * player's transform, and Update does nothing until one was found.
 */
using UnityEngine;

public class ScriptCamera : MonoBehaviour
{
    private float smoothLook;
    private float smoothTrail;

    public bool useFirstPersonView;

    private Transform player;
    private Vector3 targetPosition;
    private GameObject crosshair;

    private void Awake()
    {
        if (Game.HasCamera)
        {
            Destroy(this.gameObject);
            return;
        }

        Game.camera = this;
    }

    private void Start()
    {
        if (Game.HasPlayer)
        {
            player = Game.player.transform;
            crosshair = gameObject.transform.Find("Crosshair").gameObject;
        }
    }

    private void Update()
    {
        if(!Game.Stats.isPaused && player)
        {
            if(Input.GetKeyDown(KeyCode.Tab))
            {
                useFirstPersonView = !useFirstPersonView;
                Game.player.SetPlayerVisualComponentVisibility(!useFirstPersonView);
            }

            float currentLookY = Game.player.CurrentLookY;
            Vector3 playerForward = player.forward;

            if (useFirstPersonView)
            {
                transform.position = (player.position - (playerForward * 0.1f)) + (Vector3.up * 1.11f);
                // The horizontal part has length 0.1, from the 0.1 step behind the player, so a
                // look value of 0.1 tilts the view by 45 degrees.
                transform.rotation = Quaternion.LookRotation(Vector3.Scale(player.position - transform.position, new Vector3(1, 0, 1)) + new Vector3(0, currentLookY, 0), Vector3.up);
            }
            else
            {
                // The look value is clamped to ±0.85, mapped to 0..1 and then to 0.2..1.4. At 0
                // this gives 0.8, placing the camera 1.85 - 0.8 = 1.05 above the player, and lower
                // when looking up.
                float biasedLookY = currentLookY < -0.85f ? -0.85f : currentLookY > 0.85f ? 0.85f : currentLookY;
                float lookYBiasLift = (1.0F / (0.85F + 0.85F)) * (biasedLookY + 0.85F);
                float lookYWithBias = 0.20F + 1.20F * lookYBiasLift;

                float axisMouseX = Input.GetAxis("MouseX");
                // The sway follows slowly (rate 2) while the mouse input lies beyond its current
                // value in its own direction, and returns fast (rate 12) otherwise.
                float movingHorizontal = axisMouseX > 0 ? (axisMouseX > smoothLook ? 2 : 12) : (axisMouseX < smoothLook ? 2 : 12);
                smoothLook += ((axisMouseX * 0.1f) - smoothLook) * Time.deltaTime * movingHorizontal;

                // Backward lag grows with speed, by 0.03 units per unit of velocity.
                smoothTrail += ((Game.player.rigidBody.velocity.magnitude * 0.03f) - smoothTrail) * Time.deltaTime * 10;

                targetPosition = player.position + (Vector3.up * ((-(lookYWithBias)) + 1.85F)) - ((playerForward * 0.75f));
                Vector3 lookDifference = Vector3.Scale(player.position - targetPosition, new Vector3(1, 0, 1)) + new Vector3(0, biasedLookY, 0);
                transform.rotation = Quaternion.LookRotation(lookDifference, Vector3.up);

                targetPosition += (player.right * 0.4f);

                transform.position = targetPosition + (player.right * smoothLook) - (player.forward * smoothTrail);
            }
        }
    }
}
