/*
 * Moves the sun one cell per swipe on whichever field the switch has active. Walls block a move.
 * Reaching an exit cell ends the level with a spin-and-shrink animation.
 */
using UnityEngine;
using DG.Tweening;


public class Level059Sun : Slide
{
    public Transform sun;
    public Level059Switch switcher;
    public LocationController controller;

    private int maxColumn = 6;
    private void Start()
    {
        // Top means row - 1, so row 0 is the top of the grid and down adds 1.
        onTopSlide.AddAction(() =>
        {
            MoveSun(0, -1);
        });
        onRightSlide.AddAction(() =>
        {
            MoveSun(1, 0);
        });
        onDownSlide.AddAction(() =>
        {
            MoveSun(0, 1);
        });
        onLeftSlide.AddAction(() =>
        {
            MoveSun(-1, 0);
        });
    }

    private void MoveSun(int column, int row)
    {
        // The sun's position is tracked by its parent cell, not by stored coordinates.
        Level059Cell cell = sun.parent.GetComponent<Level059Cell>();
        
        int setColumn = cell.column + column;
        int setRow = cell.row + row;

        // Moves that would leave the 6x6 grid are dropped silently.
        if (setColumn >= 0 && setColumn < maxColumn && setRow >= 0 && setRow < maxColumn)
        {
            int cellId = switcher.GetCellId(setColumn, setRow);
            // Reads the target from the switcher's active field, so the same grid position can be
            // open in one field and a wall in the other.
            Level059Cell newCell = switcher.fields[switcher.GetCurrentFieldId()].cells[cellId];

            if (newCell.state != CellState.WALL)
            {
                // Finishes any running move before re-parenting, so the new local tween starts
                // from a settled position.
                sun.DOKill(true);
                sun.parent = newCell.transform;
                if (newCell.state == CellState.EXIT)
                {
                    // Disables both this swipe area and the switch so nothing can move the sun
                    // during the exit animation.
                    GetComponent<Collider2D>().enabled = false;
                    switcher.GetComponent<Collider2D>().enabled = false;

                    switcher.star.Complete();

                    sun.DOLocalMove(new Vector3(0f, 0f, -0.3f), 0.5f).OnComplete(() =>
                    {
                        sun.DOScale(0f, 0.5f);
                        sun.DORotate(new Vector3(0f, 0f, 359f), 0.5f, RotateMode.FastBeyond360);
                        AudioManager.Instance.PlaySound("Spell");
                        controller.CompleteLevel();
                        // Disables the component once the exit animation has started.
                        enabled = false;
                    });
                }
                else
                    sun.DOLocalMove(Vector3.zero, 0.5f);
            }
        }
    }
}
