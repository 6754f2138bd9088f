/*
 * A drawable point: IsUsed marks it visited, and direct lists the allowed next points.
 */
using UnityEngine;

public class Level075Point : MonoBehaviour {
    public bool IsUsed
    {
        get;
        set;
    }

    public Level075Point[] direct;

    public void ResetPoint()
    {
        IsUsed = false;
    }
}
