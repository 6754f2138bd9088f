/*
 * One plate in a cheese-stacking puzzle; it keeps a stack of cheeses gathered from its children. A
 * click selects or deselects this plate's top cheese, or it moves the selected plate's top cheese
 * here when this plate is empty or its top cheese is bigger. The controller holds the single
 * selection that all plates share.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level033Plase : MonoBehaviour, IPointerClickHandler
{
    public System.Collections.Generic.Stack<Level033Cheese> cheeseStack;
    public Level033PlaceController placeController;
    public TutorialStar star;

    private bool IsActive;

	private void Start ()
    {
        star.Show();
        cheeseStack = new System.Collections.Generic.Stack<Level033Cheese>();
        // Children are pushed in order, so the last child with a Level033Cheese becomes the top; a
        // plate with only one child gets no cheese because the childCount test fails.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.childCount > 1)
            {
                Transform cheeseTr = transform.GetChild(i);
                if (cheeseTr.GetComponent<Level033Cheese>() != null)
                {
                    cheeseStack.Push(cheeseTr.GetComponent<Level033Cheese>());
                }
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Tap");
        // With no selection, any plate with cheese becomes selected; the next branch lets a click
        // on the selected plate deselect it, because its top cheese equals itself.
        if (placeController.IsEmpty() && cheeseStack.Count > 0)
        {
            Click();
        }
        else if (!placeController.IsEmpty() && cheeseStack.Count > 0 && placeController.GetPlace().cheeseStack.Peek().Equals(cheeseStack.Peek()))
        {
            Click();
        }
        else if (!placeController.IsEmpty())
        {
            Level033Plase tempPlace = placeController.GetPlace();
            if (cheeseStack.Count == 0)
            {
                ChangeCheese(tempPlace);
            }
            else if (tempPlace.cheeseStack.Peek().GetCheeseType() < cheeseStack.Peek().GetCheeseType())
            {
                ChangeCheese(tempPlace);
            }
        }
    }

    private void Click()
    {
        Transform tr = cheeseStack.Peek().GetComponent<SpriteRenderer>().transform;

        if (!IsActive)
        {
            tr.DOShakeScale(0.2f, 0.1f, 10, 90, true);
            IsActive = true;
            tr.GetComponent<SpriteRenderer>().DOColor(Color.red, 0.3f);
            placeController.AddedTempPlace(this);
        }
        else
        {
            IsActive = false;
            tr.GetComponent<SpriteRenderer>().DOColor(Color.white, 0.3f);
            placeController.ClearTempPlace();
        }
    }

    private void ChangeCheese(Level033Plase tempPlace)
    {
        cheeseStack.Push(tempPlace.cheeseStack.Pop());

        Transform tr = cheeseStack.Peek().transform;

        tr.GetComponent<SpriteRenderer>().DOKill();
        // The cheese's parent is still the source plate at this point, so this clears that plate's
        // selection flag before the cheese is reparented.
        tr.parent.GetComponent<Level033Plase>().IsActive = false;
        tr.GetComponent<SpriteRenderer>().DOColor(Color.white, 0.5f);
        tr.parent = transform;

        // Height steps with stack size: one cheese sits at 0, two at 0.35 and three at 0.65, with
        // a slightly lower z at each level.
        if (cheeseStack.Count == 1)
            tr.localPosition = new Vector3(0, 0, 0);
        else if (cheeseStack.Count == 2)
            tr.localPosition = new Vector3(0, 0.35f, -0.01f);
        else if (cheeseStack.Count == 3)
            tr.localPosition = new Vector3(0, 0.65f, -0.02f);

        placeController.ClearTempPlace();
        placeController.CheckCheeses();
    }
}
