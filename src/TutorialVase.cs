/*
 * Shows and hides a hint hand over a vase. Vase calls Show when its hint timer runs out, and Hide
 * on every event it processes while it has a tutorial.
 */
using UnityEngine;

public class TutorialVase : MonoBehaviour
{
    public bool slide;

    // Start is called before the first frame update
    void Start()
    {
        {
            Transform hand = transform.Find("Hand");
            hand.GetComponent<Renderer>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show(bool once = false)
    {
        Transform hand = transform.Find("Hand");

        hand.GetComponent<Renderer>().enabled = true;
        // Rewinding first makes the chosen clip start from its beginning each time the hand
        // reappears.
        hand.GetComponent<Animation>().Rewind();
        
        // With once set, a single touch plays; otherwise a looping touch plays, or the slide
        // motion for sliding vases.
        if (once)
        {
            hand.GetComponent<Animation>().Play("tutorial-hand-touch");
        }
        else
        {
            if (!slide)
            {
                hand.GetComponent<Animation>().Play("tutorial-hand-touch-loop");
            }
            else
            {
                hand.GetComponent<Animation>().Play("tutorial-hand-slide");
            }
        }
    }

    public void Hide()
    {
        Transform hand = transform.Find("Hand");
        hand.GetComponent<Renderer>().enabled = false;
    }
}
