/*
 * Steps through intro windows on a timer once SetStart disables the animator, then hands off to
 * the tutorial.
 */
using UnityEngine;

public class IntroAndSkip : MonoBehaviour
{
    private float timerCurrent = 0;
    public float timeout = 4;
    public GameObject[] objectsToSkip;
    public int i = 0;
    public Animator animator;
    public PlayIntro playIntro;
    public GameController gameController;
    // Use this for initialization
    void Start()
    {
        if (animator == null)
            animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing advances before SetStart, because the timer only runs while the animator is
        // disabled.
        if (!animator.enabled)
        {
            if (timerCurrent > 0)
            {
                timerCurrent -= Time.deltaTime;
            }
            else
            {
                if (i < objectsToSkip.Length)
                    SkipCurrentWindow();
                else
                    enabled = false;
            }
        }
    }

    public void SetStart()
    {
        animator.enabled = false;
        timerCurrent = timeout;
        objectsToSkip[0].SetActive(true);
    }


    /// <summary>
    /// Shows the next window and restarts the timeout; at the last index it ends the intro. With
    /// three windows and a timeout of 4, the windows change at 4 s and 8 s and the intro ends at 12
    /// s.
    /// </summary>
    public void SkipCurrentWindow()
    {
        if (i >= objectsToSkip.Length - 1)
        {
            playIntro.FinishCamera();
            gameController.SwitchIntro(false);
            gameController.OpenTutor();
        }
        else
        {
            objectsToSkip[i].SetActive(false);
            objectsToSkip[i + 1].SetActive(true);
            i++;
            timerCurrent = timeout;
        }
    }

}
