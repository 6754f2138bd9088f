/*
 * Numbered tile carried on a wheel. It shows its value as text, turns against the wheel so the
 * label stays upright, fades its sprite to a given colour, and holds a validity flag that other
 * code sets.
 */
using UnityEngine;
using DG.Tweening;


public class Level056Value : MonoBehaviour
{
    public int value;

    private TextMesh textMesh;
    private SpriteRenderer rend;

    void Start()
    {
        textMesh = GetComponentInChildren<TextMesh>();
        textMesh.text = value.ToString();

        rend = GetComponent<SpriteRenderer>();
        // Cancels the parent's rotation: a parent at 120 degrees gives this tile -120, so the tile
        // reads level in world space.
        transform.localEulerAngles = new Vector3(0f, 0f, -transform.parent.localEulerAngles.z);
    }


    public void Rotate(Vector3 rotation)
    {
        transform.DOKill(true);
        // The negated wheel angle keeps the label upright while the wheel spins. DOKill(true)
        // first finishes any running tween so the tweens don't stack.
        transform.DOLocalRotate(-rotation, 0.5f);
    }


    public void ChangeColor(Color color)
    {
        rend.DOColor(color, 0.3f);
    }

    #region IS_VALID
    public bool isValid { set; get; }

    public bool IsValid()
    {
        if (isValid)
            return true;

        return false;
    }
    #endregion
}
