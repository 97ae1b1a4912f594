/*
 * Drives the player from Input System callbacks. OnMove stores the stick vector that FixedUpdate
 * applies and animates, and starts or stops a repeating footstep sound. OnInteract uses the first
 * interactable the trigger collider registered. The player light follows DayManager's clock on
 * each HourPassedEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.Universal;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private List<Interactable> interactables = new List<Interactable>();
    [SerializeField] private Animator animator;
    [SerializeField] private float playerSpeed = 5f;
    private Vector2 moveInput;
    [SerializeField] private Light2D playerLight;
    private void OnEnable()
    {
        DayManager.HourPassedEvent += PlayerLight;
    }

    private void OnDisable()
    {
        DayManager.HourPassedEvent -= PlayerLight;
    }

    private float SideMove;
    private float ForwardMove;

    public FMODUnity.EventReference grassFootsteps;
    public FMODUnity.EventReference woodFootsteps;
    public FMODUnity.EventReference dirtFootsteps;
    private bool playingSound;
    private bool isFacingRight = true;
    public bool isMoving;

    public void OnMove(InputAction.CallbackContext context)
    {
        moveInput = context.ReadValue<Vector2>();

        if (context.performed)
        {
            isMoving = true;

            // playingSound turns true on the first footstep call, so repeated performed callbacks
            // don't stack more InvokeRepeating loops; canceled clears both.
            if (!playingSound)
            {
                InvokeRepeating("FootStepSound", 0f, 0.5f);
            }

            animator.SetBool("isMoving", isMoving);
        }
        if (context.canceled)
        {
            CancelInvoke("FootStepSound");
            playingSound = false;

            isMoving = false;

            animator.SetFloat("Vertical", 0);
            animator.SetBool("isMoving", isMoving);
        }
    }

    private void FootStepSound()
    {
        playingSound = true;
        FMODUnity.RuntimeManager.PlayOneShot(grassFootsteps, transform.position);
    }

    public void OnInteract(InputAction.CallbackContext context)
    {
        if (context.performed && interactables.Count > 0)
        {
            // The interactable is removed after use, so the next press goes to the next one in
            // entry order, even if the player stays in its trigger.
            interactables[0].Interact();
            interactables.Remove(interactables[0]);
        }
    }

    private void FixedUpdate()
    {
        // Movement is input times playerSpeed per physics step: full right input (1, 0) at speed 5
        // moves 5 units each FixedUpdate.
        transform.Translate(new Vector3(moveInput.x, moveInput.y, 0) * playerSpeed);

        SideMove = Input.GetAxis("Horizontal");
        ForwardMove = Input.GetAxis("Vertical");

        HandleMovementAnimation();
    }
    public void HandleMovementAnimation()
    {
        if (moveInput.x > 0 && !isFacingRight)
        {
            Flip();
        }
        else if (moveInput.x < 0 && isFacingRight)
        {
            Flip();
        }

        // Direction parameters update only while moving; on release OnMove zeroes Vertical, but
        // Horizontal keeps its last value.
        if (isMoving)
        {
            animator.SetFloat("Horizontal", moveInput.x);
            animator.SetFloat("Vertical", moveInput.y);
        }
        if(DayManager.Instance != null)
        {
            // isNight is true once lastHour exceeds 18.
            animator.SetBool("isNight", DayManager.Instance.lastHour > 18);
        }

    }

    void Flip()
    {
        isFacingRight = !isFacingRight;

        Vector3 scale = transform.localScale;
        scale.x *= -1f;
        transform.localScale = scale;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.TryGetComponent(out Interactable interactable))
        {
            interactables.Add(interactable);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.TryGetComponent(out Interactable interactable))
        {
            interactables.Remove(interactable);
        }
    }

    void PlayerLight()
    {
        // Intensity is the clamped fraction of the day elapsed, e.g. 30 of 60 seconds gives 0.5;
        // it only changes when an hour passes.
        float normalizedTime = DayManager.Instance.currentDayTime / DayManager.Instance.dayDurationSeconds;
        normalizedTime = Mathf.Clamp01(normalizedTime);
        playerLight.intensity = Mathf.Lerp(0f, 1f, normalizedTime);
    }
}
