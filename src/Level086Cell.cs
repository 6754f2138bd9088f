/*
 * A slot whose state is compared with the validState of the diod parented to it, which must be its
 * first child.
 */
using UnityEngine;

public class Level086Cell : MonoBehaviour
{
    public int state;

    public Level086Diod GetDiod()
    {
        return transform.GetChild(0).GetComponent<Level086Diod>();
    }
}
