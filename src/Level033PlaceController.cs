/*
 * Holds the one plate currently selected for a cheese move, which all plates share. It opens the
 * door when the first plate holds three cheeses. Opening disables every plate, then chains the
 * door shake, door fade, mouse shake and mouse move before completing the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level033PlaceController : MonoBehaviour
{
    public Level033Plase[] places;

    public SpriteRenderer door;
    public Transform mouse;

    public LocationController controller;

    private Level033Plase tempPlace;

    public void AddedTempPlace(Level033Plase place)
    {
        tempPlace = place;
    }

    public void ClearTempPlace()
    {
        tempPlace = null;
    }

    public Level033Plase GetPlace()
    {
        return tempPlace;
    }

    public bool IsEmpty()
    {
        if (tempPlace == null)
            return true;
        else
            return false;
    }

    public void CheckCheeses()
    {
        // Only places[0] is the goal, and 3 is the tallest stack that ChangeCheese positions.
        if (places[0].cheeseStack.Count == 3)
        {
            OpenDoor();
        }
    }

    private void OpenDoor()
    {
        for (int i = 0; i < places.Length; i++)
        {
            places[i].star.Complete();
            places[i].GetComponent<Collider2D>().enabled = false;
        }
        AudioManager.Instance.PlaySound("Unlock");

        door.transform.DOShakeScale(0.3f, 0.2f, 10, 90, true).OnComplete(() => {
            door.DOFade(0f, 0.8f).OnComplete(() => {
                AudioManager.Instance.PlaySound("BreakBarrel");
                mouse.DOShakeScale(0.3f, 0.1f, 10, 90, true).OnComplete(() => {
                    mouse.DOScale(0.7f, 1f);
                    mouse.DOLocalMove(new Vector3(-0.52f, -0.1f, mouse.localPosition.z), 1f);

                    controller.CompleteLevel();
                });
            });
        });
    }
}
