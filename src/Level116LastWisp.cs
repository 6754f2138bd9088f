using UnityEngine;
using DG.Tweening;

public class Level116LastWisp : Level116Wisp
{
    public LocationController controller;
    public Transform door;

    /// <summary>
    /// Relies on the base Awake having created onClick; the level completes only after the 0.2 s
    /// door shake ends.
    /// </summary>
    void Start()
    {
        onClick.AddAction(
        delegate()
        {
            door.DOShakeScale(0.2f, 0.3f, 10, 90, true).OnComplete(
            delegate()
            {
                controller.CompleteLevel();
            });       
        });
    }
}
