/*
 * Drives a draggable vase that catches eggs of its own color and throws them back down, using a
 * four-state machine. Touch events, autodrop and trigger hits only write nextState. Update then
 * ticks the current state's timer and, when nextState differs, runs that transition's side effects
 * and commits it, so each Update commits at most one transition. NOEGG and EGG are the resting
 * states, ROTATING plays the throw and BACK slides the vase to where it started. The static
 * tutorialCount, shared by every vase, caps how many hand hints are shown.
 */
using UnityEngine;

public class Vase : MonoBehaviour
{
    /// <summary>
    /// EGG holds a caught egg, NOEGG is empty and idle, ROTATING runs the throw clip, and BACK
    /// moves the vase to backEndPosition.
    /// </summary>
    public enum State { EGG, NOEGG, ROTATING, BACK }
    public enum Events { TUTORIAL_TOUCH_ENDED, TOUCH_ENDED, TOUCH_CANCELLED, AUTODROP }

    /// <summary>
    /// Optional colliders that bound horizontal dragging in OnTouchMoved; a null limiter leaves
    /// that side open.
    /// </summary>
    public Transform leftLimiter;
    public Transform rightLimiter;

    /// <summary>
    /// When set, OnTouchMoved ignores drags, so the vase stays where it was placed.
    /// </summary>
    public bool isFixed;

    /// <summary>
    /// When set, an egg arriving during BACK is not kept, and an egg caught just before release is
    /// thrown at once.
    /// </summary>
    public bool dontCatchOnBack;

    public AudioClip catchSound;
    public AudioClip dropSound;

    /// <summary>
    /// Both arrays are indexed by color, so each needs an entry at that index.
    /// </summary>
    public Material[] eggMaterialColor;
    public Material[] noEggMaterialColor;

    public int color;

    /// <summary>
    /// Tutorial vases ignore TOUCH_ENDED and never autodrop; only TUTORIAL_TOUCH_ENDED releases
    /// them.
    /// </summary>
    public bool isTutorial;
    /// <summary>
    /// Shared by every vase and reset to zero in each vase's Start, it counts hand hints shown
    /// across all vases.
    /// </summary>
    public static int tutorialCount;

    /// <summary>
    /// hasTutorial enables the delayed hand hint on tutorial. tutorialTimer counts down in NOEGG,
    /// and tutorialShown keeps the hint from showing twice until the next catch resets it.
    /// </summary>
    public bool hasTutorial;
    public Transform tutorial;
    public float tutorialTimer;
    public bool tutorialShown;

    /// <summary>
    /// state is the one being run; nextState is the requested one, committed at the end of Update.
    /// </summary>
    State state;
    State nextState;

    /// <summary>
    /// catchedEgg is the held egg, deactivated once EGG is entered. thrownEgg is the last egg
    /// thrown, which OnTriggerEnter ignores so this vase cannot catch it again.
    /// </summary>
    Transform catchedEgg;
    Transform thrownEgg;

    /// <summary>
    /// animationTimer counts down from animationTotalTime, the clip length of the current ROTATING
    /// or BACK phase. During BACK the vase moves from backStartPosition to backEndPosition.
    /// </summary>
    float animationTimer;
    Vector3 backEndPosition;
    Vector3 backStartPosition;

    float animationTotalTime;

    /// <summary>
    /// Seconds spent holding an egg; this drives the warning clip and the forced throw.
    /// </summary>
    float autodropTimer;
    bool autodropWarned;

    // Start is called before the first frame update
    void Start()
    {
        state = State.NOEGG;
        nextState = State.NOEGG;

        // The spawn position is where BACK and TOUCH_CANCELLED return the vase.
        backEndPosition = transform.position;

        GetComponent<Renderer>().material = noEggMaterialColor[color];

        Transform eggMarker = transform.Find("EggMarker");
        // The marker only supplies the throw point, so its renderer is hidden.
        eggMarker.GetComponent<Renderer>().enabled = false;

        tutorialCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // While paused, every timer freezes and no pending transition is committed.
        if (LevelManager.paused)
        {
            return;
        }

        if (state == State.NOEGG)
        {
            // When the hint countdown runs out, the hand is shown if the shared count stays within
            // VASE_TUTORIAL_LIMIT. Otherwise the hint is turned off: with a limit of 3 and a count
            // of 3, 4 <= 3 fails.
            if (hasTutorial && !tutorialShown)
            {
                if (tutorialTimer - Time.deltaTime <= 0.0f)
                {
                    if (tutorialCount + 1 <= GameConfig.VASE_TUTORIAL_LIMIT)
                    {
                        TutorialVase tut = tutorial.GetComponent<TutorialVase>();
                        tut.Show();
                        tutorialShown = true;

                        ++tutorialCount;
                    }
                    else
                    {
                        hasTutorial = false;
                    }
                }
                else
                {
                    tutorialTimer -= Time.deltaTime;
                }
            }
        }
        else if (state == State.EGG)
        {
            if (!isTutorial)
            {   
                // The warning plays once per held egg, on the first frame the timer would pass
                // AUTODROP_WARNING_TIME; the timer and flag reset when EGG is entered.
                if (!autodropWarned &&
                    autodropTimer + Time.deltaTime > GameConfig.AUTODROP_WARNING_TIME)
                {
                    GetComponent<Animation>().Play("vase-autodrop-warning");
                    autodropWarned = true;
                }

                // Passing AUTODROP_TIME forces the throw through the AUTODROP event.
                if (autodropTimer + Time.deltaTime > GameConfig.AUTODROP_TIME)
                {
                    this.ProcessEvent(Events.AUTODROP);
                }
                else
                {
                    autodropTimer += Time.deltaTime;
                }
            }
        }
        else if (state == State.ROTATING)
        {
            // The throw lasts exactly the length of the vase-rotate clip, after which the vase
            // heads back.
            if (animationTimer - Time.deltaTime <= 0.0f)
            {
                this.nextState = State.BACK;
            }
            else
            {
                animationTimer -= Time.deltaTime;
            }
        }
        else if (state == State.BACK)
        {
            // At the end of BACK the vase rests in EGG if an egg was caught while it moved back,
            // otherwise in NOEGG.
            if (animationTimer - Time.deltaTime <= 0.0f)
            {
                if (catchedEgg != null)
                {
                    this.nextState = State.EGG;
                }
                else
                {
                    this.nextState = State.NOEGG;
                }
            }
            else
            {
                // This is a linear move by elapsed fraction: with a total of 0.5 s and 0.25 s
                // left, the vase is halfway between start and end.
                transform.position = backStartPosition + (backEndPosition - backStartPosition) * ((animationTotalTime - animationTimer) / animationTotalTime);
                animationTimer -= Time.deltaTime;
            }
        }

        if (state != nextState)
        {
            // Snaps to the exact end point, because the interpolation stops just short of it.
            if (this.state == State.BACK)
            {
                transform.position = backEndPosition;
            }

            // Entering ROTATING needs catchedEgg set. The egg is placed at the marker's x and y
            // but keeps its own z, given a downward speed scaled by Generator.beatSpeed,
            // reactivated and then tracked as thrownEgg.
            if (this.nextState == State.ROTATING)
            {
                this.animationTotalTime = GetComponent<Animation>()["vase-rotate"].length;
                this.animationTimer = this.animationTotalTime;

                GetComponent<Animation>().Play("vase-rotate");

                Transform eggMarker = transform.Find("EggMarker");
                Vector3 throwPosition = new Vector3(
                    eggMarker.transform.position.x,
                    eggMarker.transform.position.y,
                    catchedEgg.transform.position.z);
                catchedEgg.transform.position = throwPosition;
                // Setting the Rigidbody position as well moves the physics body, not only the
                // transform.
                catchedEgg.GetComponent<Rigidbody>().position = throwPosition;
                catchedEgg.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, -GameConfig.EGG_START_SPEED * Generator.beatSpeed, 0.0f);
                catchedEgg.GetComponent<Egg>().SetThrowHeight(eggMarker.transform.position.y);

                catchedEgg.gameObject.SetActive(true);

                GetComponent<AudioSource>().PlayOneShot(dropSound);

                GetComponent<Renderer>().material = noEggMaterialColor[color];

                thrownEgg = catchedEgg;
                catchedEgg = null;
            }
            else if (this.state == State.ROTATING && this.nextState == State.BACK)
            {
                // After a throw, BACK uses the rotate-back clip length and starts from wherever
                // the vase was dragged.
                this.animationTotalTime = GetComponent<Animation>()["vase-rotate-back"].length;
                this.animationTimer = this.animationTotalTime;

                GetComponent<Animation>().Play("vase-rotate-back");

                backStartPosition = transform.position;
            }
            else if (this.state == State.NOEGG && this.nextState == State.BACK)
            {
                // An empty vase released away from home takes the same time to return, but no clip
                // is played.
                this.animationTotalTime = GetComponent<Animation>()["vase-rotate-back"].length;
                this.animationTimer = this.animationTotalTime;

                backStartPosition = transform.position;
            }
            else if (this.nextState == State.EGG)
            {
                // Entering EGG, from NOEGG or at the end of BACK, hides the egg, restarts the hint
                // countdown while the shared count is within the limit, and restarts the autodrop
                // timer.
                GetComponent<Animation>().Play("vase-catch");
                GetComponent<Renderer>().material = eggMaterialColor[color];

                catchedEgg.gameObject.SetActive(false);

                if (hasTutorial)
                {
                    if (tutorialCount <= GameConfig.VASE_TUTORIAL_LIMIT)
                    {
                        tutorialTimer = GameConfig.VASE_TUTORIAL_WAIT;
                        tutorialShown = false;
                    }
                }

                if (!isTutorial)
                {
                    autodropTimer = 0.0f;
                    autodropWarned = false;
                }
            }

            this.state = nextState;
        }
        else
        {
            // This branch is reached only when both state and nextState are NOEGG, so the idle
            // clip is requested on every resting frame.
            if (nextState == State.NOEGG)
            {
                GetComponent<Animation>().Play("vase-idle");
            }
        }
    }

    /// <summary>
    /// Only requests a state, which Update commits on its next run; every event also hides the
    /// tutorial hand.
    /// </summary>
    public void ProcessEvent(Events theEvent)
    {
        // Normal touch releases are ignored on tutorial vases, which respond only to
        // TUTORIAL_TOUCH_ENDED.
        if ((theEvent == Events.TOUCH_ENDED && !isTutorial) || theEvent == Events.TUTORIAL_TOUCH_ENDED)
        {
            if (this.state == State.EGG)
            {
                this.nextState = State.ROTATING;
            }
            else if (this.state == State.NOEGG)
            {
                // nextState EGG while state is NOEGG means an egg was caught since the last
                // Update. With dontCatchOnBack, that egg is hidden and thrown straight away
                // instead of the vase moving back.
                if (dontCatchOnBack &&
                    nextState == State.EGG)
                {
                    if (GameConfig.ENABLE_DEBUG)
                    {
                        DebugConsole.Log("Don't catch on back, next state is EGG");
                    }

                    GetComponent<Renderer>().material = eggMaterialColor[color];
                    catchedEgg.gameObject.SetActive(false);

                    this.nextState = State.ROTATING;
                }
                else
                {
                    // Releasing an empty vase sends it back to where it started.
                    this.nextState = State.BACK;
                }
            }
        }
        else if (theEvent == Events.TOUCH_CANCELLED)
        {
            // A cancelled touch puts the vase home at once and keeps whatever egg it holds.
            transform.position = backEndPosition;

            if (catchedEgg == null)
            {
                this.nextState = State.NOEGG;
            }
            else
            {
                this.nextState = State.EGG;
            }
        }
        else if (theEvent == Events.AUTODROP)
        {
            if (this.state == State.EGG)
            {
                this.nextState = State.ROTATING;
            }
            else if (this.state == State.NOEGG)
            {
                this.nextState = State.BACK;
            }

            // Autodrop comes from the vase itself rather than from a touch, so it tells the
            // Controller to let go of this vase.
            Camera.main.GetComponent<Controller>().ReleaseObject(transform);
        }

        if (hasTutorial)
        {
            tutorial.GetComponent<TutorialVase>().Hide();
        }
    }

    public void OnTouchEnded()
    {
        this.ProcessEvent(Events.TOUCH_ENDED);
    }

    public void OnTouchCancelled()
    {
        this.ProcessEvent(Events.TOUCH_CANCELLED);
    }

    /// <summary>
    /// Follows the touch only along x, leaving y and z unchanged. Drags are dropped while the vase
    /// is fixed, rotating or moving back.
    /// </summary>
    public void OnTouchMoved(Vector3 thePosition)
    {
        if (isFixed)
        {
            return;
        }

        if (state == State.ROTATING || state == State.BACK)
        {
            return;
        }

        transform.position = new Vector3(thePosition.x, transform.position.y, transform.position.z);

        // If the vase's left edge passes the limiter's right edge, the vase is pushed back by the
        // overlap: a limiter max x of 2.0 and a vase min x of 1.6 shift the vase 0.4 to the right.
        if (leftLimiter != null)
        {
            Vector3 leftLimPos = leftLimiter.GetComponent<Collider>().bounds.max;
            Vector3 thisPos = this.GetComponent<Collider>().bounds.min;

            if (thisPos.x < leftLimPos.x)
            {
                transform.position = new Vector3(transform.position.x + (leftLimPos.x - thisPos.x), transform.position.y, transform.position.z);
            }
        }

        // Mirror check on the right: the vase's right edge is pulled back to the limiter's left
        // edge.
        if (rightLimiter != null)
        {
            Vector3 rightLimPos = rightLimiter.GetComponent<Collider>().bounds.min;
            Vector3 thisPos = this.GetComponent<Collider>().bounds.max;

            if (thisPos.x > rightLimPos.x)
            {
                transform.position = new Vector3(transform.position.x + (rightLimPos.x - thisPos.x), transform.position.y, transform.position.z);
            }
        }
    }

    public void OnTriggerEnter(Collider theCollider)
    {
        // The mask test holds exactly when the collider is on EGGS_LAYER.
        if (((1 << theCollider.gameObject.layer) & (1 << GameConfig.EGGS_LAYER)) != 0)
        {
            Vector3 colliderPos = theCollider.bounds.max;
            Vector3 thisPos = this.transform.position;

            // A catch needs the egg's top above the vase's pivot, a matching color, an egg other
            // than the one this vase just threw, and an empty vase.
            if ((colliderPos.y > thisPos.y) && (theCollider.GetComponent<Egg>().GetEggColor() == color) && (theCollider.transform != thrownEgg) && (catchedEgg == null) )
            {
                // In NOEGG a catch works only with no transition pending; in EGG or ROTATING the
                // egg passes by.
                if ((this.state == State.NOEGG) &&
                    (this.nextState == State.NOEGG))
                {
                    if (GameConfig.ENABLE_DEBUG)
                    {
                        DebugConsole.Log("Catched egg: state " + state.ToString() + " next state " + nextState.ToString());
                    }

                    this.catchedEgg = theCollider.transform;
                    this.nextState = State.EGG;
                }
                else if (state == State.BACK)
                {
                    // During BACK the egg is stored but stays active until BACK ends in EGG; with
                    // dontCatchOnBack it is ignored.
                    if (dontCatchOnBack)
                    {
                        if (GameConfig.ENABLE_DEBUG)
                        {
                            DebugConsole.Log("Don't catch on back");
                        }
                    }
                    else
                    {
                        this.catchedEgg = theCollider.transform;
                        GetComponent<Renderer>().material = eggMaterialColor[color];
                    }
                }
            }
        }
    }
}
