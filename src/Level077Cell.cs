/*
 * Holds one grid cell of the fairy puzzle: its row and column, the line sprite in child 0, and an
 * optional fairy in child 1.
 */
using DG.Tweening;
using UnityEngine;

public class Level077Cell : MonoBehaviour {

	public Level077CellType cellType;

    public int row
    {
        get;
        set;
    }

    public int column
    {
        get;
        set;
    }

    public Transform line
    {
        get;
        set;
    }

    public bool IsUsedCell
    {
        get;
        set;
    }

    public Level077Fairy fairy
    {
        get;
        private set;
    }

    void Awake()
    {
        line = transform.GetChild(0);

        if (transform.childCount > 1)
        {
            fairy = transform.GetChild(1).GetComponent<Level077Fairy>();
        }
    }

    public void ResetCell()
    {
        // A zero x scale and zero alpha hide the line, and the cell is freed for another path.
        line.localScale = new Vector3(0, 1, 1);
        line.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
        IsUsedCell = false;
    }

    public void SplashLine()
    {
        // Briefly stretches the line to 1.5 in y, then returns it to unit scale.
        line.DOScaleY(1.5f, 0.1f).OnComplete(delegate {
            line.DOScale(1, 0.1f);
        });
    }

    public void Hide()
    {
        line.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
        if (fairy != null)
        {
            fairy.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
        }
    }
}
