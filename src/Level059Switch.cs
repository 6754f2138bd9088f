/*
 * Toggles between two fields when clicked. It fades out the current field's walls and sprite and
 * fades in the other's, but refuses with an error sound if the sun's cell is a wall in the target
 * field.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;


public class Level059Switch : MonoBehaviour, IPointerClickHandler
{
    public Level059Field[] fields;
    public SpriteRenderer[] sprites;
    public Transform sun;
    public TutorialStar star;

    private int fieldState;
    private int maxColumns = 6;

    void Start()
    {
        star.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Computes the next field without committing: 0 becomes 1 and 1 becomes 0.
        int state = fieldState;
        if (state < 1)
            state += 1;
        else
            state = 0;
            
        // The sun's cell id is checked in the target field, so the switch can never place the sun
        // inside a wall.
        if (fields[state].cells[sun.parent.GetComponent<Level059Cell>().GetCellId()].state != CellState.WALL)
        {
            AudioManager.Instance.PlaySound("Tap");
            fields[fieldState].ChangeFieldState(false);
            sprites[fieldState].DOFade(0f, 0.4f);

            // The same toggle as above, now applied to the stored state.
            if (fieldState < 1)
                fieldState += 1;
            else
                fieldState = 0;

            fields[fieldState].ChangeFieldState(true);
            sprites[fieldState].DOFade(1f, 0.3f);
        }
        else
            AudioManager.Instance.PlaySound("Error");
    }


    public int GetCurrentFieldId()
    {
        return fieldState;
    }

    /// <summary>
    /// Same row-major formula as the cells use, so ids agree across classes.
    /// </summary>
    public int GetCellId(int column, int row)
    {
        return row * maxColumns + column;
    }
}
