/*
 * Holds the cells along with the number sprites and colors that diods read, refreshes every diod's
 * display, and disables all diod colliders when the level is done.
 */
using UnityEngine;

public class Level086Cells : MonoBehaviour
{
    public Level086Cell[] cells;
    public Sprite[] numbers;
    public Color32 blueColor;
    public Color32 blueLight;
    public Color32 redColor;
    public Color32 redLight;

    public void CheckDiods()
    {
        for (int i = 0; i < cells.Length; i++)
            if (cells[i].GetDiod() != null)
                cells[i].GetDiod().ActiveDiod();
    }

    public void CompleteLevel()
    {
        for(int i = 0; i < cells.Length; i++)
        {
            cells[i].GetDiod().GetComponent<Collider2D>().enabled = false;
        }
    }
}
