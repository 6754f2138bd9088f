/*
 * A grid slot that holds at most one item as its first child. GetChild returns that child's
 * Level095Item, or null when the slot is empty.
 */
using UnityEngine;

public class Level095Cell : MonoBehaviour
{
    public int row;
    public int column;


    public Level095Item GetChild()
    {
        if (transform.childCount > 0)
        {
            return transform.GetChild(0).GetComponent<Level095Item>();
        }
        else
        {
            return null;
        }
    }
}
