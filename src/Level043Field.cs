/*
 * Builds and runs a 5×5 capture board against a computer opponent. Start creates 25 cells with
 * colliders and 25 stock parts, then spawns the enemy component. Each placement calls ChangeTurn,
 * which flips the turn, schedules the enemy when it is the enemy's move, and runs the capture
 * pass. That pass looks for enclosed same-coloured groups and flips them. Score then updates both
 * counters. Once the enemy marks IsComplete, Score also declares the winner and completes the
 * level on a player win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level043Field : MonoBehaviour
{
    public Transform emptyStock;
    public Sprite black;
    public Sprite white;
    public TextMesh playerText;
    public TextMesh enemyText;
    public LocationController controller;
    public Turn turn;
    public Level043Cell[] cells { get; private set; }
    /// <summary>
    /// One part is pushed per cell, so the stock holds exactly as many pieces as the board has
    /// cells and each placement pops one.
    /// </summary>
    public Stack<Level043Part> stockParts = new Stack<Level043Part>(25);
    Level043Enemy enemyPlayer;

    /// <summary>
    /// Set by the enemy when the board runs out of playable cells; Score reads it to decide whether
    /// to declare a winner.
    /// </summary>
    public bool IsComplete { get; set; }
    const int maxDirections = 4;
    public int maxColumns { get; private set; }
    public int maxRows { get; private set; }

    /// <summary>
    /// Written by player clicks; stays −1 until the player's first placement.
    /// </summary>
    [HideInInspector]
    public int lastUsedCellId = -1;
    List<int> surroundedCellsId = new List<int>();
    /// <summary>
    /// Group collected by Check for one starting cell; cleared after every occupied cell in
    /// CheckSurroundedCells.
    /// </summary>
    List<int> line = new List<int>();

    bool isBreak;

    void Start ()
    {
        maxColumns = maxRows = 5;
        InstanceField();
        // The enemy gets field set immediately after AddComponent, before its own Start runs and
        // reads the board size.
        GameObject enemy = new GameObject(string.Format("EnemyPlayer"));
        enemy.AddComponent<Level043Enemy>();
        enemy.transform.parent = emptyStock.parent;
        enemyPlayer = enemy.GetComponent<Level043Enemy>();
        enemyPlayer.field = this;
    }

    /// <summary>
    /// Ids run row-major: Cell{i}x{j} gets id i × 5 + j and sits at local (j × 0.595, −i × 0.595).
    /// Example: i = 1, j = 2 gives id 7 at (1.19, −0.595). The 0.6 colliders overlap neighbours by
    /// 0.005.
    /// </summary>
    void InstanceField()
    {
        cells = new Level043Cell[maxColumns * maxRows];
        for (int i = 0; i < maxColumns; i++)
        {
            for (int j = 0; j < maxRows; j++)
            {
                GameObject cell = new GameObject(string.Format("Cell{0}x{1}", i, j));
                cell.transform.parent = transform;
                cell.transform.localPosition = new Vector2(j * 0.595f, -i * 0.595f);
                cell.gameObject.AddComponent<BoxCollider2D>();
                cell.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
                int cellId = ConvertMatrixToLine(i, j);
                cell.AddComponent<Level043Cell>();
                cells[cellId] = cell.GetComponent<Level043Cell>();
                cells[cellId].field = this;
                cells[cellId].CellId = cellId;

                // Parts start with an empty SpriteRenderer; the sprite is set only when
                // AddedOnField places them.
                GameObject part = new GameObject("Part");
                part.transform.parent = emptyStock;
                part.AddComponent<Level043Part>();
                part.GetComponent<Level043Part>().field = this;
                part.AddComponent<SpriteRenderer>();
                part.transform.localPosition = Vector2.zero;
                stockParts.Push(part.GetComponent<Level043Part>());
            }
        }
    }

    public void ChangeTurn()
    {
        if (turn.Equals(Turn.ENEMY))
        {
            turn = Turn.PLAYER;
        }
        else
        {
            turn = Turn.ENEMY;
            // Invoke finds EnemyTern by name after 2 s, so renaming that method stops the enemy
            // from moving without any compile error.
            Invoke("EnemyTern", 2f);
        }
        // Captures and scoring run at once, before the scheduled enemy move.
        CheckSurroundedCells();
        Score();
    }

    void EnemyTern()
    {
        enemyPlayer.EnemyTurn();
    }

    public int ConvertMatrixToLine(int column, int row)
    {
        return column * maxRows + row;
    }

    /// <summary>
    /// Starts from the board size and subtracts occupied cells, so it returns the number of empty
    /// cells.
    /// </summary>
    public int ActiveCellCount()
    {
        int count = maxColumns * maxRows;
        for (int i = 0; i < cells.Length; i++)
        {
            if (!cells[i].IsEmptyCell())
            {
                count--;
            }
        }
        return count;
    }

    /// <summary>
    /// Returns −1 for positions off the board and, when onlyEmpty is set, for occupied cells too.
    /// </summary>
    public int GetAroundCellId(int column, int row, bool onlyEmpty)
    {
        if (column >= 0 && column < maxColumns && row >= 0 && row < maxRows)
        {
            int newId = ConvertMatrixToLine(column, row);
            if (onlyEmpty && cells[newId].IsEmptyCell())
            {
                return newId;
            }
            else if (!onlyEmpty)
            {
                return newId;
            }
        }
        return -1;
    }

    /// <summary>
    /// For each occupied cell, Check fills line. When no member of line touches an empty cell,
    /// every member flips colour. The scan stops after the first group flipped. An empty line
    /// passes CheckLine but flips nothing, so the scan continues.
    /// </summary>
    public void CheckSurroundedCells()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            isBreak = false;
            if(!cells[i].IsEmptyCell())
            {
                Check(i);
                if(CheckLine(line))
                {
                    for (int j = 0; j < line.Count; j++)
                    {
                        cells[line[j]].GetChaildPart().ChangeColor();
                        if (j == line.Count - 1)
                        {
                            isBreak = true;
                        }
                    }
                }
                line.Clear();
            }
            if (isBreak) break;
        }
    }

    /// <summary>
    /// Returns true only when no listed cell has an empty neighbour; an empty list returns true.
    /// </summary>
    bool CheckLine(List<int> line)
    {
        for (int i = 0; i < line.Count; i++)
        {
            int[] aroundCells = GetAroundCellsArrow(line[i], false);

            for (int j = 0; j < aroundCells.Length; j++)
            {
                if (cells[aroundCells[j]].IsEmptyCell())
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Continues only when every neighbour of the cell is occupied. Same-coloured neighbours not
    /// yet in line are added and checked recursively. A cell whose every neighbour holds the other
    /// colour is flipped on the spot. Example: a corner piece whose two neighbours are the opposite
    /// colour flips immediately.
    /// </summary>
    void Check(int cell)
    {
        int[] aroundCells = GetAroundCellsArrow(cell, false);
        bool isContinue = false;
        for (int i = 0; i < aroundCells.Length; i++)
        {
            if (cells[aroundCells[i]].IsEmptyCell())
            {
                break;
            }
            else if (i == aroundCells.Length - 1)
            {
                isContinue = true;
            }
        }
        if(isContinue)
        {
            int count = 0;
            for (int i = 0; i < aroundCells.Length; i++)
            {
                if (cells[aroundCells[i]].GetChaildPart().state.Equals(cells[cell].GetChaildPart().state))
                {
                    if (line.Count > 0)
                    {
                        bool isNewCell = true;
                        int newCell = 0;
                        for (int j = 0; j < line.Count; j++)
                        {
                            if (aroundCells[i].Equals(line[j]))
                            {
                                isNewCell = false;
                                break;
                            }
                            else
                            {
                                newCell = aroundCells[i];
                            }
                        }
                        if (isNewCell)
                        {
                            line.Add(newCell);
                            Check(newCell);
                        }
                    }
                    else
                    {
                        line.Add(aroundCells[i]);
                        Check(aroundCells[i]);
                    }
                }
                else
                {
                    count++;
                }

                if (i == aroundCells.Length - 1 && count == aroundCells.Length)
                {
                    cells[cell].GetChaildPart().ChangeColor();
                }
            }
        }
    }

    /// <summary>
    /// Same neighbour order as Level043Enemy.CheckAroundCell but not reversed: row−1, column−1,
    /// row+1, column+1, skipping off-board cells and, with onlyEmpty, occupied cells.
    /// </summary>
    public int[] GetAroundCellsArrow(int cellId, bool onlyEmpty)
    {
        List<int> aroundCells = new List<int>();
        int currentCell = cellId;
        for (int i = 0; i < maxDirections; i++)
        {
            int column, row;
            int aroundId = 0;

            column = currentCell / maxRows;
            row = currentCell - column * maxRows;

            switch (i)
            {
                case 0:
                    aroundId = GetAroundCellId(column, row - 1, onlyEmpty);
                    if (aroundId >= 0)
                    {
                        aroundCells.Add(aroundId);
                    }
                    break;
                case 1:
                    aroundId = GetAroundCellId(column - 1, row, onlyEmpty);
                    if (aroundId >= 0)
                    {
                        aroundCells.Add(aroundId);
                    }
                    break;
                case 2:
                    aroundId = GetAroundCellId(column, row + 1, onlyEmpty);
                    if (aroundId >= 0)
                    {
                        aroundCells.Add(aroundId);
                    }
                    break;
                case 3:
                    aroundId = GetAroundCellId(column + 1, row, onlyEmpty);
                    if (aroundId >= 0)
                    {
                        aroundCells.Add(aroundId);
                    }
                    break;
            }
        }
        return aroundCells.ToArray();
    }

    /// <summary>
    /// Any non-black piece counts as white. D2 pads counts to two digits, so 7 shows as "07". When
    /// complete, a tie or fewer black pieces shows WIN on the enemy side and does not complete the
    /// level.
    /// </summary>
    public void Score()
    {
        int black = 0;
        int white = 0;

        for (int i = 0; i < cells.Length; i++)
        {
            if (!cells[i].IsEmptyCell())
            {
                if (cells[i].GetChaildPart().state.Equals(State.BLACK))
                {
                    black++;
                }
                else
                {
                    white++;
                }
            }
        }

        playerText.text = string.Format("{0:D2}", black);
        enemyText.text = string.Format("{0:D2}", white);

        if (IsComplete)
        {
            if (black > white)
            {
                playerText.text = "WIN";
                controller.CompleteLevel();
            }
            else
            {
                enemyText.text = "WIN";
            }
        }
    }
}
