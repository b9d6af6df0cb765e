/*
 * Drives a car along the horizontal axis toward the latest touch or mouse point and keeps its
 * Animator bools in step with power-up and fade states. Update runs input only while
 * StopController reports neither End nor Stop, and ignores pointers over UI. Touch goes through
 * Move and mouse goes through MoveEditor, and both hand the target to MoveCar. A distance check
 * between frames stops the car once it starts moving away from its target. While
 * StopController.Stop holds, Update puts the car back at StartPlace every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchMove : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed = 5f;
    public int health;
    private Animator anim;
    private Rigidbody2D rb;
    private Touch touch;
    private Vector3 touchPosition, whereToMove;
    private bool isMoving;
    private float startY;
    /// <summary>
    /// Distance to the target from the prior frame. MoveCar resets it to 0, and the overshoot test
    /// compares it with currentDistanceToTouchPos.
    /// </summary>
    private float previousDistanceToTouchPos;
    private float currentDistanceToTouchPos;
    private Transform carSprite;
    /// <summary>
    /// Mirrors the Animator's "Nitro" bool, so Update calls SetBool only when
    /// PowerUpController.nitro changes, not every frame.
    /// </summary>
    private bool NitroAnim;
    private bool LaserAnim;
    public Transform StartPlace;
    public Transform DeathPlace;
    bool uiTouch;
    Vector2 touchPos;
    public GraphicRaycaster GR;


    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        startY = transform.position.y;
        // Finds the child transform named "carSprite". Only this child is tilted, so the physics
        // body itself never rotates.
        carSprite = gameObject.transform.Find("carSprite");
        SetStartPosition();
    }

    int uiTouches;
    private void Update()
    {
        if (!StopController.instance.End && !StopController.instance.Stop)
        {

            if (Input.touchCount > 0 )
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        Debug.Log("X");
                        uiTouch = false;
                        Move();
                    }
                    else
                    {
                        uiTouches++;
                        Debug.Log(uiTouches);
                        // The mark holds until a touch begins off the UI, which clears it before
                        // Move.
                        uiTouch = true;
                    }
                }
                
            }

            if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            {
                // A mouse pointer has no fingerId, so -1 is passed to IsPointerOverGameObject.
                int pointerId = Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1;
                if (!EventSystem.current.IsPointerOverGameObject(pointerId))
                {
                    MoveEditor();
                }
            }
        }

        if (StopController.instance.Stop)
        {
            SetStartPosition();
        }

        if (!NitroAnim && PowerUpController.instance.nitro)
        {
            StartNitroAnimation();
        }
        else if (NitroAnim && !PowerUpController.instance.nitro)
        {
            EndNitroAnimation();
        }

        // The return skips the end check, which could not fire in the same frame because LaserAnim
        // was just set to true.
        if (!LaserAnim && PowerUpController.instance.laser)
        {
            StartLaserAnimation();
            return;
        }

        if (LaserAnim && !PowerUpController.instance.laser)
        {
            EndLaserAnimation();
        }
    }

    public void CheckForDoubleGuns()
    {
        ShopController.instance.SetDoubleGun();
    }
    public void SetStartPosition()
    {
        transform.position = StartPlace.transform.position;
        carSprite.rotation = Quaternion.Euler(0, 0, 0);
    }
    private void setDeathCar()
    {
        carSprite.rotation = Quaternion.Euler(0, 0, 0);
        transform.position = DeathPlace.transform.position;
        gameObject.SetActive(false);
    }
    public void StartFadeAwayAnim()
    {
        // Each animation method fetches the Animator again, so anim never needs setting in Start.
        anim = GetComponent<Animator>();
        // The opposite fade bool is cleared first, so FadeIn and FadeAway are never both true
        // after this call.
        anim.SetBool("FadeIn", false);
        anim.SetBool("FadeAway", true);
    }

    public void StartFadeInAnim()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("FadeAway", false);
        anim.SetBool("FadeIn", true);
    }

    void EndFadeInAnim()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("FadeIn", false);
    }

    void EndFadeAway()
    {
        anim = GetComponent<Animator>();
        gameObject.SetActive(false);
    }

    void EndDeathAnim()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Death", false);
    }

    void EndHitAnimation()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Hit", false);
    }

    public void StartHitAnimation()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Hit", true);
    }

    void StartLaserAnimation()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Laser", true);
        LaserAnim = true;
    }

    void EndLaserAnimation()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Laser", false);
        LaserAnim = false;
    }

    void StartNitroAnimation()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Nitro", true);
        NitroAnim = true;
    }

    void EndNitroAnimation()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("Nitro", false);
        NitroAnim = false;
    }

    private void MoveEditor()
    {
        // The order matters: read the current distance, test for overshoot, then store it as
        // previous. A rise between two frames then means the car has passed the target.
        if (isMoving)
            currentDistanceToTouchPos = (touchPosition - transform.position).magnitude;

        if (Input.GetMouseButton(0))
        {
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            MoveCar(touchPosition);
        }

        if (Input.GetMouseButtonUp(0))
        {
            isMoving = false;
            rb.velocity = Vector2.zero;
            carSprite.rotation = Quaternion.Euler(0, 0, 0);
        }


        // For example, previous 1.2 and current 1.5 mean the car is moving away, so it stops and
        // its tilt resets.
        if (currentDistanceToTouchPos > previousDistanceToTouchPos) 
        {

            isMoving = false;
            rb.velocity = Vector2.zero;
            carSprite.rotation = Quaternion.Euler(0, 0, 0);
        }

        if (isMoving)
            previousDistanceToTouchPos = (touchPosition - transform.position).magnitude;
    }

    private void Move()
    {

        if (isMoving)
            currentDistanceToTouchPos = (touchPosition - transform.position).magnitude;

        if (Input.touchCount > 0)
        {
            if (!uiTouch)
            {
                // Only the first touch is used. Each phase recomputes the world target unless that
                // finger is over UI.
                touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
                        MoveCar(touchPosition);
                    }
                }

                if (touch.phase == TouchPhase.Moved)
                {
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
                        MoveCar(touchPosition);
                    }
                }

                if (touch.phase == TouchPhase.Ended)
                {
                    // MoveCar is called with the car's own position to reset the distances and pin
                    // y before the motion is cleared.
                    MoveCar(transform.position);
                    isMoving = false;
                    rb.velocity = Vector2.zero;
                    carSprite.rotation = Quaternion.Euler(0, 0, 0);
                }
            }
            else
            {
                // A touch that began on UI pauses the car instead of steering it.
                PauseCar();
            }
        }


        if (currentDistanceToTouchPos > previousDistanceToTouchPos)
        {
            isMoving = false;
            rb.velocity = Vector2.zero;
            carSprite.rotation = Quaternion.Euler(0, 0, 0);
        }

        if (isMoving)
            previousDistanceToTouchPos = (touchPosition - transform.position).magnitude;
    }
    
    private void MoveCar(Vector3 move)
    {
        // Both distances start at 0, so the overshoot test (0 > 0) cannot fire in the same call
        // that sets a new target.
        previousDistanceToTouchPos = 0f;
        currentDistanceToTouchPos = 0f;
        isMoving = true;
        touchPosition = move;
        // The target's y and z are flattened to 0 but the car keeps startY, so the normalized
        // vector has a y part. Only x drives velocity.
        touchPosition.y = 0;
        touchPosition.z = 0;
        whereToMove = (touchPosition - transform.position).normalized;
        // For example, with the car at (0,-3) and the target at (4,0), the difference is (4,3) and
        // the normalized vector is (0.8,0.6). That gives an x velocity of 0.8*5=4 and a sprite
        // tilt of -24 degrees.
        rb.velocity = new Vector2(whereToMove.x * moveSpeed, 0);

        carSprite.rotation = Quaternion.Euler(0, 0, whereToMove.x * -30);

       
        // This pins the car back to its starting height, so any vertical drift is undone each time
        // a target is set.
        whereToMove = new Vector3(transform.position.x, startY, 0);
        transform.position = whereToMove;
        
       
    }

    public void PauseCar()
    {
        // PauseCar reuses MoveCar for its resets and the height pin, then cancels the motion
        // MoveCar just started.
        MoveCar(transform.position);
        isMoving = false;
        rb.velocity = Vector2.zero;
        carSprite.rotation = Quaternion.Euler(0, 0, 0);
    }
}
