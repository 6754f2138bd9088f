/*
 * Holds one target's hit radius, arrow scale, rune and used flag, and shows its star on start.
 */
using UnityEngine;
using DG.Tweening;

public class Level112Target : MonoBehaviour
{
    public float arrowScale;
    public float hitRadius;
    public SpriteRenderer rune;
    public TutorialStar star;
    
    public bool IsUsed { get; set; }
    
    private void Start()
    {
        star.Show();
    }
}
