/*
 * Drives the player character. Each unpaused Update turns keyboard and mouse input into smoothed
 * target speeds, a yaw and a vertical look value, and FixedUpdate applies them to the Rigidbody.
 * Awake registers the player in Game.player, locks the cursor and attaches the held-item model to
 * the right hand bone. The mouse wheel picks one of five inventory slots, and the held model shows
 * that slot's item.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public GameObject gOHeldItem;

    public float movementSpeed = 10;
    public float mouseSensitivity = 6;

    private Transform heldItem;

    private Transform boneHead;
    private Vector3 boneHeadInitialRot;

    public int inventorySlot;

    public Animator anim;

    public float strafeSpeed;

    public Rigidbody rigidBody;

    private float currentMoveSpeed;
    private float currentStrafeSpeed;
    private float currentLookRotate;
    public float currentHeadRotate;
    private float currentLookY;

    public float CurrentMoveSpeed
    {
        get { return currentMoveSpeed; }
    }
    public float CurrentStrafeSpeed
    {
        get { return currentStrafeSpeed; }
    }
    public float CurrentLookY
    {
        get { return currentLookY; }
    }

    private void Awake()
    {
        Game.player = this;
        rigidBody = GetComponent<Rigidbody>();
        anim = GetComponentInChildren<Animator>();
        Cursor.lockState = CursorLockMode.Locked;

        heldItem = Instantiate(gOHeldItem, transform.Find("Character/Armature/BoneRoot/BoneIKWaist/BoneHip/BoneSpine/BoneChest/BoneShoulder.R/BoneArmUpper.R/BoneArmLower.R/BoneHand.R")).transform;
        heldItem.localPosition = Vector3.zero;
        heldItem.localRotation = Quaternion.identity;

        boneHead = transform.Find("Character/Armature/BoneRoot/BoneIKWaist/BoneHip/BoneSpine/BoneChest/BoneNeck/BoneHead");
        boneHeadInitialRot = boneHead.localRotation.eulerAngles;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!Game.Stats.isPaused)
        {
            // Holding Shift or Right Alt doubles both the walking and the strafing target speeds.
            int speedModifier = (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightAlt)) ? 2 : 1;
            ApplyForwardBackwardMovement(speedModifier);
            ApplyStrafeMovement(speedModifier);
            ApplyLeftRightRotation();
            ApplyUpDownLook();
            UpdateAnimationProperties();
            UpdateInventory();

            SnoopDebugKeys();
        }
    }

    public void FixedUpdate()
    {
        // Only yaw is applied and angular velocity is cleared each step, so physics cannot tip or
        // spin the body.
        rigidBody.rotation = Quaternion.Euler(0, currentLookRotate, 0);
        rigidBody.angularVelocity = Vector3.zero;

        // Each axis gets exactly the change that brings its local velocity to the target, and the
        // vertical part is left to physics.
        float deltaSpeed = currentMoveSpeed - transform.InverseTransformDirection(rigidBody.velocity).z;
        float deltaStrafe = currentStrafeSpeed - transform.InverseTransformDirection(rigidBody.velocity).x;

        rigidBody.velocity += (transform.forward * deltaSpeed) + (transform.right * deltaStrafe);
    }

    private void ApplyForwardBackwardMovement(int speedModifier)
    {
        bool wIsDown = Input.GetKey(KeyCode.W);
        bool sIsDown = Input.GetKey(KeyCode.S);

        float wsLerpSpeed = (wIsDown || sIsDown) ? 0.1f : 0.2f;

        // Bool GetHashCode gives 1 for true and 0 for false, so the target is (W - S) times
        // movementSpeed times the modifier. Each frame closes a fixed fraction of the gap: 0.1
        // while a key is held, 0.2 after release. With speed 10 and Shift plus W, 0 becomes 2,
        // then 3.8.
        currentMoveSpeed = currentMoveSpeed + (((wIsDown.GetHashCode() - sIsDown.GetHashCode()) * (movementSpeed * speedModifier)) - currentMoveSpeed) * Mathf.Clamp01(wsLerpSpeed);
    }

    private void ApplyStrafeMovement(int speedModifier)
    {
        bool aIsDown = Input.GetKey(KeyCode.A);
        bool dIsDown = Input.GetKey(KeyCode.D);

        float adLerpSpeed = (aIsDown || dIsDown) ? 0.2f : 0.4f;

        // Same scheme with D positive and A negative along transform.right, using faster fractions
        // of 0.2 held and 0.4 released.
        currentStrafeSpeed = currentStrafeSpeed + ((-(aIsDown.GetHashCode() - dIsDown.GetHashCode()) * (strafeSpeed * speedModifier)) - currentStrafeSpeed) * adLerpSpeed;
    }

    private void ApplyLeftRightRotation()
    {
        float mouseXAxis = Input.GetAxis("MouseX");
        currentLookRotate += mouseXAxis * mouseSensitivity;

        if (currentLookRotate < 0 || currentLookRotate > 360)
        {
            // The C# remainder keeps the sign, so 370 becomes 10 but -370 becomes -10; the yaw
            // stays within -360 to 360.
            currentLookRotate %= 360;
        }
    }

    private void ApplyUpDownLook()
    {
        float mouseYAxis = Input.GetAxis("MouseY");
        // This is not an angle but the vertical part of a look direction read by ScriptCamera; at
        // sensitivity 6, one axis unit adds 0.06.
        currentLookY += mouseYAxis * 0.005f * (mouseSensitivity * 2);

        if (currentLookY < 0 || currentLookY > 360)
        {
            currentLookY %= 360;
        }
    }

    private void UpdateAnimationProperties()
    {
        anim.SetFloat("Speed", transform.InverseTransformDirection(rigidBody.velocity).z);
    }

    private void UpdateInventory()
    {
        inventorySlot += Mathf.RoundToInt(Input.mouseScrollDelta.y);

        if (inventorySlot < 0)
        {
            // Scrolling past either end wraps around: below slot 0 goes to 4, and above 4 goes to
            // 0.
            inventorySlot = 4;
        }
        else if (inventorySlot > 4)
        {
            inventorySlot = 0;
        }

        // The held model is refreshed only on a scroll, so any other change to the current slot
        // needs an explicit RefreshHeldItem call.
        if (Input.mouseScrollDelta.y != 0)
        {
            RefreshHeldItem();
        }
    }

    public void RefreshHeldItem()
    {
        // The ItemType value is used directly as the child index in ScriptHeldItem.SelectItem.
        heldItem.GetComponent<ScriptHeldItem>().SelectItem(((int)Game.Stats.itemSlots[inventorySlot]));
    }

    private void SnoopDebugKeys()
    {
        if(Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                Game.JumpToNextLevel();
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                Game.JumpToLevel(Game.Stats.runningLevel - 1);
            }
        }
    }

    public void SetPlayerVisualComponentVisibility(bool isVisible)
    {
        // The Character child holds the model, its bones and the held item.
        transform.Find("Character").gameObject.SetActive(isVisible);
    }
}
