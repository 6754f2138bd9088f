/*
 * The computer opponent for the capture game. The field calls EnemyTurn two seconds after each
 * player move. The first move is a random empty cell. Later moves place near the player's last
 * cell when it has three or more empty neighbours, or when its neighbourhood has an empty cell and
 * no more black than white. Otherwise the enemy looks for a white piece with an empty neighbour
 * and the most black neighbours and plays beside it. Failing that it falls back to random empty
 * cells. Neighbour lookups write their result into the shared aroundCellsIdArrow, so each read
 * uses the latest CheckAroundCell call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level043Enemy : MonoBehaviour
{
    public Level043Field field;
    /// <summary>
    /// Scratch stack for CheckAroundCell; it is emptied after every call.
    /// </summary>
    public Stack<int> aroundCellIdStack = new Stack<int>();

    int maxColumns;
    int maxRows;
    const int maxAroundCells = 4;
    int[] aroundCellsIdArrow;
    /// <summary>
    /// Only the first enemy move is purely random; later moves react to lastUsedCellId.
    /// </summary>
    bool isFirstTurn = true;

    /// <summary>
    /// The field assigns field right after AddComponent, in its own Start, so field is set before
    /// this Start reads the board size.
    /// </summary>
    void Start ()
    {
        maxColumns = field.maxColumns;
        maxRows = field.maxRows;
    }

    public void EnemyTurn()
    {
        CheckCells();
    }

    void CheckCells()
    {
        if (isFirstTurn)
        {
            int randomCellid = GetRandomId(field.cells.Length);
            // A random result of 0 or −1 both send the first piece to cell 0.
            if (randomCellid > 0)
            {
                field.cells[randomCellid].AddedEnemyPart();
            }
            else
            {
                field.cells[0].AddedEnemyPart();
            }
            isFirstTurn = false;
        }
        else
        {
            CheckAroundCell(field.lastUsedCellId, true);
            // More than 2 means 3 or 4 empty neighbours around the player's last cell.
            if (aroundCellsIdArrow.Length > 2)
            {
                AddedPartToAroundCell(aroundCellsIdArrow);
            }
            else
            {
                CheckAroundCell(field.lastUsedCellId, false);

                // ActiveCellCount returns the number of empty cells, so this branch needs at least
                // two free cells.
                if (field.ActiveCellCount() > 1)
                {
                    int whiteCount = 0;
                    int blackCount = 0;
                    bool isEmptyCell = false;

                    for (int i = 0; i < aroundCellsIdArrow.Length; i++)
                    {
                        Level043Cell cell = field.cells[aroundCellsIdArrow[i]];

                        if (cell.GetChaildPart() != null)
                        {
                            if (cell.GetChaildPart().state.Equals(State.BLACK))
                            {
                                blackCount++;
                            }
                            if (cell.GetChaildPart().state.Equals(State.WHITE))
                            {
                                whiteCount++;
                            }
                        }
                        else
                        {
                            isEmptyCell = true;
                        }
                    }

                    // Play next to the player's last cell when a free spot exists there and white
                    // is not outnumbered. Example: neighbours white, black, empty gives 1 ≥ 1, so
                    // it plays there.
                    if (isEmptyCell && whiteCount >= blackCount)
                    {
                        AddedPartToAroundCell(aroundCellsIdArrow);
                    }
                    else
                    {
                        // Searches for the white piece with an empty neighbour and the most black
                        // neighbours. maxCount starts at 0, so at least one black neighbour is
                        // needed. Ties keep the lowest index.
                        int bestIndex = -1;
                        int maxCount = 0;
                        for (int i = 0; i < field.cells.Length; i++)
                        {
                            if (field.cells[i].GetChaildPart() != null && field.cells[i].GetChaildPart().state.Equals(State.WHITE))
                            {
                                CheckAroundCell(field.cells[i].CellId, false);
                                int blackNeighbours = 0;
                                isEmptyCell = false;
                                for (int j = 0; j < aroundCellsIdArrow.Length; j++)
                                {
                                    if (!isEmptyCell)
                                    {
                                        isEmptyCell = false;
                                    }

                                    if (field.cells[aroundCellsIdArrow[j]].GetChaildPart() != null)
                                    {
                                        if (field.cells[aroundCellsIdArrow[j]].GetChaildPart().state.Equals(State.BLACK))
                                        {
                                            blackNeighbours++;
                                        }
                                    }
                                    else
                                    {
                                        isEmptyCell = true;
                                    }
                                }

                                if (isEmptyCell)
                                {
                                    if (blackNeighbours > maxCount)
                                    {
                                        maxCount = blackNeighbours;
                                        bestIndex = i;
                                    }
                                }
                            }
                        }

                        if (bestIndex != -1)
                        {
                            // Replaces aroundCellsIdArrow with the empty neighbours of the chosen
                            // white piece.
                            CheckAroundCell(field.cells[bestIndex].CellId, true);
                        }
                        else
                        {
                            int randomCellId = GetRandomId(field.cells.Length);
                            if (randomCellId >= 0)
                            {
                                CheckAroundCell(randomCellId, true);
                            }
                        }

                        // An empty neighbour list falls back to any random empty cell that has an
                        // empty neighbour.
                        if (aroundCellsIdArrow.Length > 0)
                        {
                            AddedPartToAroundCell(aroundCellsIdArrow);
                        }
                        else
                        {
                            int cellId = GetRandomId(field.cells.Length);
                            if (cellId >= 0)
                            {
                                field.cells[cellId].AddedEnemyPart();
                            }
                        }
                    }
                }
                else
                {
                    // With one empty cell or none left the game ends, as GetRandomId ends it.
                    field.IsComplete = true;
                    field.Score();
                }
            }
        }
    }

    /// <summary>
    /// Picks a random empty cell that itself has an empty neighbour, rejecting candidates one by
    /// one. Random.Range(int, int) excludes its upper bound. When more than one empty cell exists
    /// but rejection leaves fewer than two, the game is marked complete, scored, and −1 is
    /// returned. A board with a single empty cell returns −1 without ending the game.
    /// </summary>
    int GetRandomId(int maxRange)
    {
        List<int> emptyAroundCellsIdArrow = new List<int>();
        for (int i = 0; i < field.cells.Length; i++)
        {
            if (field.cells[i].IsEmptyCell())
            {
                emptyAroundCellsIdArrow.Add(field.cells[i].CellId);
            }
        }
        int id = Random.Range(0, emptyAroundCellsIdArrow.Count);
        id = emptyAroundCellsIdArrow[id];

        if (emptyAroundCellsIdArrow.Count > 1)
        {
            while (field.GetAroundCellsArrow(id, true).Length.Equals(0) || field.IsComplete)
            {
                emptyAroundCellsIdArrow.Remove(id);
                if (emptyAroundCellsIdArrow.Count > 1)
                {
                    id = Random.Range(0, emptyAroundCellsIdArrow.Count);
                    id = emptyAroundCellsIdArrow[id];
                }
                else
                {
                    field.IsComplete = true;
                    field.Score();
                    return -1;
                }
            }
            return id;
        }
        return -1;
    }

    /// <summary>
    /// Filters the given ids down to empty cells, then picks one at random that has an empty
    /// neighbour. That neighbour requirement matches the first placement test in
    /// Level043Cell.AddedPart. When one or fewer candidates remain, it hands off to GetRandomId and
    /// stops. Nothing happens once IsComplete is set or the input is empty.
    /// </summary>
    void AddedPartToAroundCell(int[] aroundEmptyCellIdArrow)
    {
        if (!field.IsComplete)
        {
            List<int> emptyAroundCellsIdArrow = new List<int>();
            if (aroundEmptyCellIdArrow.Length > 0)
            {
                for (int i = 0; i < aroundEmptyCellIdArrow.Length; i++)
                {
                    if (field.cells[aroundEmptyCellIdArrow[i]].IsEmptyCell())
                    {
                        emptyAroundCellsIdArrow.Add(aroundEmptyCellIdArrow[i]);
                    }
                }

                int id = Random.Range(0, emptyAroundCellsIdArrow.Count);
                id = emptyAroundCellsIdArrow[id];

                if (id >= 0)
                {
                    while (field.GetAroundCellsArrow(id, true).Length.Equals(0) || field.IsComplete)
                    {
                        if (emptyAroundCellsIdArrow.Count > 0)
                        {
                            emptyAroundCellsIdArrow.Remove(id);
                            if (emptyAroundCellsIdArrow.Count > 1)
                            {
                                id = Random.Range(0, emptyAroundCellsIdArrow.Count);
                                id = emptyAroundCellsIdArrow[id];
                            }
                            else
                            {
                                id = GetRandomId(field.cells.Length);
                                break;
                            }
                        }
                    }
                    if (id >= 0)
                    {
                        field.cells[id].AddedEnemyPart();
                    }
                }
                else
                {
                    field.IsComplete = true;
                    field.Score();
                }
            }
        }
    }

    /// <summary>
    /// Neighbour ids are pushed in the order row−1, column−1, row+1, column+1. Stack.ToArray
    /// returns them in reverse. Example with 5 rows: cell 7 is column 1, row 2, pushing 6, 2, 8, 12
    /// and producing [12, 8, 2, 6]. Off-board cells, and occupied ones when onlyEmpty is set, are
    /// skipped.
    /// </summary>
    void CheckAroundCell(int cellId, bool onlyEmpty)
    {
        int currentCell = cellId;
        for (int i = 0; i < maxAroundCells; i++)
        {
            int column, row;
            int aroundId = 0;

            // Inverse of Level043Field.ConvertMatrixToLine: id = column × maxRows + row.
            column = currentCell / maxRows;
            row = currentCell - column * maxRows;

            switch (i)
            {
                case 0:
                    aroundId = field.GetAroundCellId(column, row - 1, onlyEmpty);
                    if (aroundId >= 0)
                    {
                        aroundCellIdStack.Push(aroundId);
                    }
                    break;
                case 1:
                    aroundId = field.GetAroundCellId(column - 1, row, onlyEmpty);
                    if (aroundId >= 0)
                    {
                        aroundCellIdStack.Push(aroundId);
                    }
                    break;
                case 2:
                    aroundId = field.GetAroundCellId(column, row + 1, onlyEmpty);
                    if (aroundId >= 0)
                    {
                        aroundCellIdStack.Push(aroundId);
                    }
                    break;
                case 3:
                    aroundId = field.GetAroundCellId(column + 1, row, onlyEmpty);
                    if (aroundId >= 0)
                    {
                        aroundCellIdStack.Push(aroundId);
                    }
                    break;
            }
        }
        aroundCellsIdArrow = aroundCellIdStack.ToArray();
        aroundCellIdStack.Clear();
    }
}
