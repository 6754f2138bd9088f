/*
 * Checks three cubes for one shared colour and lights a lamp for each colour matched; when all
 * four colours are lit, it shakes the door and completes the level. Every change to a cube's
 * colour calls CheckCubes. A match marks that colour done and fills the first nearly transparent
 * lamp; unless all four colours are done, it then rerolls every cube, and each reroll calls
 * CheckCubes again. IsBusy blocks cube clicks while a lamp fades in, and IsComplete freezes the
 * cubes.
 */
using UnityEngine;
using DG.Tweening;

public class Level107BoxController : MonoBehaviour
{
    public bool IsBusy { get; private set; }
    public bool IsComplete { get; private set; }

    public Level107Cube[] cubes;
    public SpriteRenderer[] lamps;

    public LocationController controller;
    public Transform door;

    int state;

    bool isActiveGreen;
    bool isActiveRed;
    bool isActiveYellow;
    bool isActiveBlue;

    public void CheckCubes()
    {
        if(!IsComplete)
        { 
            IsBusy = true;
            bool isLit = false;
            if (!isActiveRed)
            {
                // A colour is tested only until it has been lit once, so matching a colour already
                // lit lights nothing.
                if (cubes[0].cubeColor == Level107CubeColor.RED && cubes[1].cubeColor == Level107CubeColor.RED && cubes[2].cubeColor == Level107CubeColor.RED)
                {
                    isActiveRed = isLit = true;
                    ActivateLamp(new Color32(255, 0, 0, 200));
                }
                else
                {
                    IsBusy = false;
                }
            }
            if (!isActiveGreen)
            {
                if (cubes[0].cubeColor == Level107CubeColor.GREEN && cubes[1].cubeColor == Level107CubeColor.GREEN && cubes[2].cubeColor == Level107CubeColor.GREEN)
                {
                    isActiveGreen = isLit = true;
                    ActivateLamp(new Color32(100, 255, 0, 200));
                }
                else
                {
                    IsBusy = false;
                }
            }
            if (!isActiveBlue)
            {
                if (cubes[0].cubeColor == Level107CubeColor.BLUE && cubes[1].cubeColor == Level107CubeColor.BLUE && cubes[2].cubeColor == Level107CubeColor.BLUE)
                {
                    isActiveBlue = isLit = true;
                    ActivateLamp(new Color32(0, 100, 255, 200));
                }
                else
                {
                    IsBusy = false;
                }
            }
            if (!isActiveYellow)
            {
                if (cubes[0].cubeColor == Level107CubeColor.YELLOW && cubes[1].cubeColor == Level107CubeColor.YELLOW && cubes[2].cubeColor == Level107CubeColor.YELLOW)
                {
                    isActiveYellow = isLit = true;
                    ActivateLamp(new Color32(255, 255, 0, 200));
                }
                else
                {
                    IsBusy = false;
                }
            }
            // A lamp lit here keeps IsBusy on until its fade ends, though a later unmatched colour
            // or a check run by the reset cubes cleared it.
            IsBusy = isLit;

            // Once the fourth colour lights, IsBusy is left true, so no cube click passes again.
            if(isActiveBlue && isActiveGreen && isActiveRed && isActiveYellow)
            {
                IsComplete = true;
                IsBusy = true;
                door.DOShakeScale(0.2f, 0.2f).OnStart(()=> 
                {
                    AudioManager.Instance.PlaySound("Unlock");
                }).OnComplete(() =>
                {
                    controller.CompleteLevel();
                });

            }
        }
    }

    void ActivateLamp(Color32 color)
    {
        AudioManager.Instance.PlaySound("Spell");
        for (int i = 0; i < lamps.Length; i++)
        {
            // A lamp counts as free while its alpha is below 0.1, and break fills only the first
            // free lamp in array order. The lit colours use alpha 200 of 255, about 0.78, so a lit
            // lamp is never chosen again.
            if(lamps[i].GetComponent<SpriteRenderer>().color.a < 0.1f)
            {
                lamps[i].DOColor(color, 0.3f).OnComplete(()=> { IsBusy = false; });
                break;
            }
        }
        // The reroll runs inside CheckCubes, and each cube's ResetColor runs CheckCubes again. If
        // the random colours match another colour not yet lit, that colour lights during the
        // reroll, nested inside this call.
        if(!isActiveBlue || !isActiveGreen || !isActiveRed || !isActiveYellow)
        {
            for (int i = 0; i < cubes.Length; i++)
            {
                cubes[i].ResetColor();
            }
        }
    }
}
