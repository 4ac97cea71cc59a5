using UnityEngine;
using System.Collections.Generic;

public class CamSwipe: MonoBehaviour {

    Vector3 fp;   //First touch position
    Vector3 lp;   //Last touch position
    float dragDistance;  //minimum distance for a swipe to be registered
    public Vector2 dv;
    List<Vector3> touchPositions = new List<Vector3>();

    void Start()
    {
        dragDistance = Screen.height * 20 / 100; //dragDistance is 20% height of the screen
    }

    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Moved)
            {
                touchPositions.Add(touch.position);
            }
            if (touch.phase == TouchPhase.Canceled)
            {
                touchPositions.Clear();
            }
            if (touch.phase == TouchPhase.Ended)
            {
                if (touchPositions.Count == 0)
                    continue;
                fp = touchPositions[0];
                lp = touchPositions[touchPositions.Count - 1];
                touchPositions.Clear();
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                { //It's a drag
                    dv = new Vector2(lp.x - fp.x, lp.y - fp.y);
                    //check if the drag is vertical or horizontal
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                    {   //If the horizontal movement is greater than the vertical movement...
                        if ((lp.x > fp.x))  //If the movement was to the right)
                        {   //Right swipe
                            Debug.Log("Right Swipe");
                        }
                        else
                        {   //Left swipe
                            Debug.Log("Left Swipe");
                        }
                    }
                    else
                    {   //the vertical movement is greater than the horizontal movement
                        if (lp.y > fp.y)  //If the movement was up
                        {   //Up swipe
                            Debug.Log("Up Swipe");
                        }
                        else
                        {   //Down swipe
                            Debug.Log("Down Swipe");
                        }
                    }
                }
            }
        }
    }
}
