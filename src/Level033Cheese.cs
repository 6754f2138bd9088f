/*
 * Marks a cheese piece with its size, ordered SMALL, MIDDLE, BIG, which the plates compare when
 * stacking.
 */
using UnityEngine;

public class Level033Cheese : MonoBehaviour
{
    public enum Type { SMALL, MIDDLE, BIG }

    public Type type;

    public Type GetCheeseType()
    {
        return type;
    }
}
