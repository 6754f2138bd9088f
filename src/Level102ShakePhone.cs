/*
 * Ties phone shaking to the bottle: a completed shake stops the key's tilt and breaks the bottle.
 * Shaking starts inactive until the jar step calls Activate.
 */
using UnityEngine;

public class Level102ShakePhone : ShakePhone
{
    public Level102Bottle bottleController;
    public Level102Key keyController;

    public override void Start()
    {
        base.Start();
        onShakeComplete += ()=> 
        { 
            AudioManager.Instance.PlaySound("Coin");
            keyController.ChangeState(false);
            bottleController.BreakBottle();
        };
        active = false; 
    }
}
