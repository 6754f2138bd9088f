/*
 * Shared state for the gear-driven controls: whether the control is in use, the main gear, the
 * valve that holds the drag direction and completion, a disabled flag and an optional hint star.
 */
using UnityEngine;

public class Level083Button : MonoBehaviour
{
    public bool isUsed;
    public Transform mainGear;
    public Level083Valve value;
    public bool isDisabled;

    public TutorialStar star;

    private void Start()
    {
        // The star may be left unassigned.
        if(star != null)
        {
            star.Show();
        }
    }
}
