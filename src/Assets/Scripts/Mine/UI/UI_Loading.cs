/*
 * Loading indicator that turns the objects in light on one at a time, timeLimit seconds apart.
 * Once all are on, it turns them off in the same order, and the cycle repeats for as long as the
 * panel is active.
 */
using UnityEngine;
using UnityEngine.UI;
class UI_Loading : AUIBase
{
    #region photos
    public GameObject[] light;
    #endregion

    private float time;
    private int index;
    public float timeLimit;
    bool display = true;
	// Use this for initialization


	void Start ()
    {
	}
    private void OnEnable()
    {
        // The timer restarts on each showing; index and display keep the values they had when the
        // panel was last hidden.
        time = Time.time;
    }

    // Update is called once per frame
    void Update ()
    {
        // With three lights and timeLimit 0.2, lights 0, 1 and 2 turn on at 0, 0.2 and 0.4 s; at
        // 0.6 s index wraps to 0 and display flips, so from then on they turn off in the same
        // order.
        if(Time.time - time < timeLimit)
        {
            light[index].SetActive(display);
        }
        else
        {
            time = Time.time;
            index ++;
            if(index >= light.Length)
            {
                display = !display;
                index = 0;
            }
        }
    }
}
