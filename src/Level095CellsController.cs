/*
 * Runs a 4x4 merge puzzle driven by slide gestures. Start maps the first 16 children into a
 * row-major grid and a flat array, fills a pool of 20 items and places two of them. Each slide
 * handler walks items toward one edge. An item moves through empty cells, merges into an equal
 * neighbour (which advances a stage while the mover returns to the pool), or stops against a
 * different one. If any item changed cell, one pooled item spawns in a random free cell, while
 * Level095Item flags completion and reveals the key.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level095CellsController : Slide
{
    /// <summary>
    /// Indexed by the integer value of Level095ItemType, so the sprite order must match the enum,
    /// with index 0 as the first stage.
    /// </summary>
    public Sprite[] stages;
    public Transform stackWrapper;
    public Stack<Level095Item> itemsOnStack;
    public SpriteRenderer key;
    public SpriteRenderer seventhStagePartTwo;
    public Transform door;
    public LocationController controller;
    public TutorialStar starLock;
    public TutorialStar starField;
    public TutorialStar starKey;

    /// <summary>
    /// Set by Level095Item when a tile reaches the seventh stage. Every slide handler does nothing
    /// once it is true.
    /// </summary>
    public bool IsComplete { get; set; }

    private Level095Cell[,] cells;
    private Level095Cell[] cellsOnLine;

    /// <summary>
    /// The pool size: items are popped to spawn and pushed back on merge, so no more than 20 items
    /// ever exist.
    /// </summary>
    private const int stackCount = 20;
    /// <summary>
    /// The per-item guard limit. A move along one line crosses at most 3 cells, so a count above 4
    /// is never reached by ordinary moves.
    /// </summary>
    private const int maxLine = 4;

    private void Start()
    {
        onLeftSlide.AddAction(OnLeftSlide);
        onRightSlide.AddAction(OnRightSlide);
        onTopSlide.AddAction(OnTopSlide);
        onDownSlide.AddAction(OnDownSlide);

        key.GetComponent<Entity>().onUse.AddAction(() => 
        {
            starLock.Complete();
            starKey.Complete();
            AudioManager.Instance.PlaySound("Unlock");
            door.DOShakeScale(0.2f, 0.2f, 10, 90, true).OnComplete(()=> 
            {
                controller.CompleteLevel();
            });
        });

        // Grid cell [i, j] is child i*4 + j, so the children must be ordered row by row. For
        // example, row 2, column 1 is child 9.
        cells = new Level095Cell[4,4];
        for (int i = 0; i < 4; i++)
        {
            for(int j = 0; j < 4; j++)
            {
                cells[i, j] = transform.GetChild(ConvertMatrixToLine(i,j)).GetComponent<Level095Cell>();
                // The slide handlers read these row and column values back to find an item's
                // position from its parent cell.
                cells[i, j].row = i;
                cells[i, j].column = j;
            }
        }

        // These are the same 16 children in child order, kept as a flat array for GetFreeCell to
        // index.
        cellsOnLine = new Level095Cell[16];
        for (int i = 0; i < 16; i++)
        {
            cellsOnLine[i] = transform.GetChild(i).GetComponent<Level095Cell>();
        }

        itemsOnStack = new Stack<Level095Item>(stackCount);
        for(int i = 0; i < stackCount; i++)
        {
            // The prefab is loaded by path each time, so it must sit at Level095/FirstStage inside
            // a Resources folder.
            GameObject item = Instantiate(Resources.Load<GameObject>("Level095/FirstStage"));
            item.transform.parent = stackWrapper;
            item.transform.localPosition = Vector3.zero;
            // Items need this back-reference to reach the stage sprites, the pool, the key and the
            // completion flag.
            item.GetComponent<Level095Item>().cellsController = this;
            itemsOnStack.Push(item.GetComponent<Level095Item>());
        }
        // Two starting items are placed while all 16 cells are free.
        AddedItem();
        AddedItem();
        starLock.Show();
        starField.Show();
    }

    private void OnLeftSlide()
    {
        if (!IsComplete)
        {
            bool isAddedItem = false;
            // Each row is scanned from left to right, so the item nearest the left edge settles
            // first and the ones behind it stop against it or merge into it.
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (cells[i, j].column >= 0 && cells[i, j].GetChild() != null)
                    {
                        int countInfinity = 0;
                        Level095Item item = cells[i, j].GetChild();
                        // The item's position is re-read from its parent on every step, because
                        // the reparenting below changes which cell holds it.
                        while (item.transform.parent.GetComponent<Level095Cell>().column != 0)
                        {
                            Level095Cell cell = cells[item.transform.parent.GetComponent<Level095Cell>().row, item.transform.parent.GetComponent<Level095Cell>().column - 1];
                            if (cell.GetChild() != null)
                            {
                                // Equal types merge: the neighbour advances one stage and the
                                // moving item goes back to the pool. A merge does not set
                                // isAddedItem, so a slide that only merges spawns nothing.
                                if (cell.GetChild().itemType.Equals(item.itemType))
                                {
                                    cell.GetChild().ChangeType();
                                    item.ResetType();
                                    break;
                                }
                                else
                                {
                                    // A different type blocks the item, which stays in the cell it
                                    // has reached.
                                    break;
                                }
                            }
                            else
                            {
                                item.transform.parent = cell.transform;
                                item.transform.localPosition = Vector3.zero;
                                isAddedItem = true;
                                countInfinity++;
                                // This is a safety stop on how many cells one item may move in a
                                // single slide.
                                if (countInfinity > maxLine)
                                {
                                    Debug.Log("LeftSlide - Infinity");
                                    break;
                                }
                            }

                        }
                    }
                }
            }
            // A new item spawns only if at least one item changed cell during this slide.
            if (isAddedItem)
            {
                AddedItem();
            }
        }
    }

    private void OnTopSlide()
    {
        if (!IsComplete)
        {
            bool isAddedItem = false;
            // This is the same walk as the left slide turned onto columns. i picks the column and
            // j scans rows from the top, so cells[j, i] is row j.
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (cells[j, i].row >= 0 && cells[j, i].GetChild() != null)
                    {
                        int countInfinity = 0;
                        Level095Item item = cells[j, i].GetChild();
                        while (item.transform.parent.GetComponent<Level095Cell>().row != 0)
                        {
                            Level095Cell cell = cells[item.transform.parent.GetComponent<Level095Cell>().row - 1, item.transform.parent.GetComponent<Level095Cell>().column];
                            if (cell.GetChild() != null)
                            {
                                if (cell.GetChild().itemType.Equals(item.itemType))
                                {
                                    cell.GetChild().ChangeType();
                                    item.ResetType();
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                item.transform.parent = cell.transform;
                                item.transform.localPosition = Vector3.zero;
                                isAddedItem = true;
                                countInfinity++;
                                if (countInfinity > maxLine)
                                {
                                    Debug.Log("TopSlide - Infinity");
                                    break;
                                }
                            }

                        }
                    }
                }
            }
            if (isAddedItem)
            {
                AddedItem();
            }
        }
    }

    private void OnRightSlide()
    {
        if (!IsComplete)
        {
            bool isAddedItem = false;
            for (int i = 0; i < 4; i++)
            {
                // Each row is scanned from right to left so the item nearest the right edge moves
                // first.
                for (int j = 3; j >= 0; j--)
                {
                    if (cells[i, j].column < 4 && cells[i, j].GetChild() != null)
                    {
                        int countInfinity = 0;
                        Level095Item item = cells[i, j].GetChild();
                        while (item.transform.parent.GetComponent<Level095Cell>().column != 3)
                        {
                            Level095Cell cell = cells[item.transform.parent.GetComponent<Level095Cell>().row, item.transform.parent.GetComponent<Level095Cell>().column + 1];
                            if (cell.GetChild() != null)
                            {
                                if (cell.GetChild().itemType.Equals(item.itemType))
                                {
                                    cell.GetChild().ChangeType();
                                    item.ResetType();
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                item.transform.parent = cell.transform;
                                item.transform.localPosition = Vector3.zero;
                                isAddedItem = true;
                                countInfinity++;
                                if (countInfinity > maxLine)
                                {
                                    Debug.Log("RightSlide - Infinity");
                                    break;
                                }
                            }

                        }
                    }
                }
            }
            if (isAddedItem)
            {
                AddedItem();
            }
        }
    }

    private void OnDownSlide()
    {
        if (!IsComplete)
        {
            bool isAddedItem = false;
            for (int i = 0; i < 4; i++)
            {
                // Each column is scanned from the bottom up so the lowest item settles first, and
                // cells[j, i] is row j of column i.
                for (int j = 3; j >= 0; j--)
                {       
                    if (cells[j,i].column < 4 && cells[j,i].GetChild() != null)
                    {
                        int countInfinity = 0;
                        Level095Item item = cells[j, i].GetChild();
                        while (item.transform.parent.GetComponent<Level095Cell>().row != 3)
                        {
                            Level095Cell cell = cells[item.transform.parent.GetComponent<Level095Cell>().row + 1, item.transform.parent.GetComponent<Level095Cell>().column];
                            if (cell.GetChild() != null)
                            {
                                if (cell.GetChild().itemType.Equals(item.itemType))
                                {
                                    cell.GetChild().ChangeType();
                                    item.ResetType();
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                item.transform.parent = cell.transform;
                                item.transform.localPosition = Vector3.zero;
                                isAddedItem = true;
                                countInfinity++;
                                if (countInfinity > maxLine)
                                {
                                    Debug.Log("DownSlide - Infinity");
                                    break;
                                }
                            }

                        }
                    }
                }
            }
            if (isAddedItem)
            {
                AddedItem();
            }
        }      
    }


    public void AddedItem()
    {
        // The integer Random.Range excludes 10. Rolls 0 to 7 (80%) place the item as popped, and
        // rolls 8 and 9 (20%) set it to the second stage.
        int roll = Random.Range(0, 10);
        if (roll < 8)
        {
            Level095Item item = itemsOnStack.Pop();
            // Reparenting is what puts the item on the board, since a cell counts as occupied by
            // its child count.
            item.transform.parent = GetFreeCell().transform;
            item.transform.localPosition = Vector3.zero;
        }
        else
        {
            Level095Item item = itemsOnStack.Pop();
            item.SetType(Level095ItemType.SECOND_STAGE);
            item.transform.parent = GetFreeCell().transform;
            item.transform.localPosition = Vector3.zero;
        }     
    }

    /// <summary>
    /// Random probing for an empty cell; after 17 failed draws it takes the first empty cell. A
    /// slide spawns only after a move, so an empty cell is always left.
    /// </summary>
    private Level095Cell GetFreeCell()
    {
        // The range is 0 to 15, because Length on the 4x4 array counts all 16 elements, matching
        // cellsOnLine.
        int index = Random.Range(0, cells.Length);
        int countInfinity = 0;
        while (cellsOnLine[index].GetChild() != null)
        {
            index = Random.Range(0, cells.Length);
            countInfinity++;
            if(countInfinity > cellsOnLine.Length)
            {
                Debug.Log("GetFreeCell - Infinity");
                index = System.Array.FindIndex(cellsOnLine, cell => cell.GetChild() == null);
                break;
            }
        }
        return cellsOnLine[index];
    }


    /// <summary>
    /// Row-major index: for example, row 3, column 2 gives 3*4 + 2 = 14.
    /// </summary>
    private int ConvertMatrixToLine(int row, int col)
    {
        return row * 4 + col;
    }

    private Level095Cell GetCell(int row, int column)
    {
        return cells[row, column];
    }
}
