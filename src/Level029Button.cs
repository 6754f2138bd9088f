/*
 * Each button toggles its listed lamps, which are themselves buttons, and then asks the controller
 * to check whether every lamp is lit. Lamps stop changing once the controller reports completion,
 * so the final pattern stays lit.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level029Button : MonoBehaviour, IPointerClickHandler
{
    public Level029Button[] lamps;
    public Level029Controller btnController;
    public TutorialStar star;

    private SpriteRenderer lightRenderer;

    private bool isActive;

    private void Start()
    {
        star.Show();
        lightRenderer = GetComponent<SpriteRenderer>();
    }

    public void ActiveLamp()
    {
        if (!isActive && !btnController.IsComplete)
        {
            isActive = true;
            lightRenderer.DOFade(1f, 0.3f);
        }
    }

    public void DeactiveLamp()
    {
        if (isActive && !btnController.IsComplete)
        {
            lightRenderer.DOFade(0f, 0.3f);
            isActive = false;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        star.Complete();

        AudioManager.Instance.PlaySound("Tap");
        // Each listed lamp flips its state; for example, three lamps that are lit, unlit, lit
        // become unlit, lit, unlit.
        for(int i = 0; i < lamps.Length; i++)
        {
            if (!lamps[i].isActive)
                lamps[i].ActiveLamp();
            else
                lamps[i].DeactiveLamp();
        }
        // The check runs after all the toggles so the controller sees the finished pattern.
        Check();
    }

    private void Check()
    {
        btnController.CheckLamps();
    }

    public bool IsActive()
    {
        if (isActive)
            return true;
        else
            return false;
    }
}
