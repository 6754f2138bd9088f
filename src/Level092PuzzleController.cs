/*
 * Scrambles a button-and-cell puzzle when the level starts, then finishes the level once every
 * cell reports a valid item. Start launches ShakeField. After 1.5 seconds it calls ChangeItems on
 * buttons chosen from startShake, 0.2 seconds apart, and then turns on every button's collider.
 * CheckCells sets IsComplete and schedules Complete, which hides all buttons and cells and calls
 * controller.CompleteLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level092PuzzleController : MonoBehaviour
{
    public Level092Button[] buttons;
    public Level092Cell[] cells;
    public LocationController controller;

    public bool IsComplete { get; private set; }

    /// <summary>
    /// Each character is parsed as one button index, so only buttons 0 to 9 can be reached from
    /// this sequence.
    /// </summary>
    private string startShake = "04721891061347850";

    private void Start()
    {
        StartCoroutine(ShakeField());
    }
    public IEnumerator ShakeField()
    {
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < startShake.Length; i++)
        {
            buttons[int.Parse(startShake.Substring(i, 1))].ChangeItems();
            yield return new WaitForSeconds(0.2f);
        }
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Collider2D>().enabled = true;
        }
    }

    public void CheckCells()
    {
        // The loop stops at the first cell whose item is invalid, and reaching the last index
        // means every cell passed. With an empty cells array the body never runs and IsComplete
        // stays false.
        for (int i = 0; i < cells.Length;i++)
        {
            if (!cells[i].IsValidItem())
            {
                break;
            }
            if (i == cells.Length-1)
            {
                IsComplete = true;
                // Invoke finds the private Complete by name 0.3 seconds later, so renaming that
                // method silently breaks this call.
                Invoke("Complete", 0.3f);
            }
        }
    }
    private void Complete()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].HideButton();
        }
        for(int i = 0; i < cells.Length; i++)
        {
            cells[i].HideCell();
        }

        controller.CompleteLevel();
    }
}
