/*
 * Holds one ball's water transform and its optional key collider, which Level005BallController
 * reads.
 */
using UnityEngine;


public class Level005GlassBall : MonoBehaviour
{
    public Collider2D key;
    public Transform water;

}
