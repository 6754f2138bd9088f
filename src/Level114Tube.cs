/*
 * Fills the tube in four steps, one per AddWater call, fading in the next water sprites and moving
 * the ball along with them. Steps 0 to 2 each show two parts. Step 3 shows the seventh part, marks
 * the well complete, drops and shrinks the ball, enables the ball's collider and disables this
 * component.
 */
using UnityEngine;
using DG.Tweening;

public class Level114Tube : MonoBehaviour
{
    public SpriteRenderer[] waterParts;
    public Collider2D ball;
    public Level114Well wellController;

    private int step;
    
    public void AddWater()
    {
        if (step == 0)
        {
            // waterParts must hold at least seven sprites, indices 0 to 6.
            ActiveWaterParts(new[] {waterParts[0], waterParts[1]}, new Vector3(0.04f, -0.26f, 0.02f));
            step++;
        }
        else if (step == 1)
        {
            ActiveWaterParts(new[] {waterParts[2], waterParts[3]}, new Vector3(-0.45f, -0.22f, 0.02f));
            step++;
        }
        else if (step == 2)
        {
            ActiveWaterParts(new[] {waterParts[4], waterParts[5]}, new Vector3(-0.56f, 0.29f, 0.02f));
            step++;
        }
        else if (step == 3)
        {
            wellController.IsComplete = true;
            ActiveWaterParts(new[] {waterParts[6]}, new Vector3(-0.55f, 0.75f, 0.02f));
            // The move to world (0, -1.5, -0.04) waits 0.5s. Its OnStart adds a scale tween that
            // waits a further 0.3s and runs for 0.7s, so the ball's collider is enabled about 1.5s
            // after this call.
            ball.transform.DOMove(new Vector3(0, -1.5f, -0.04f), 1f).SetDelay(0.5f).OnStart(() =>
            {
                ball.transform.DOScale(0.8f, 0.7f).SetDelay(0.3f).OnComplete(() =>
                {
                    ball.enabled = true;
                });
            });
            enabled = false;
        }
    }
    
    /// <summary>
    /// Each part starts its fade 0.2s after the previous one and fades over 0.25s, while the ball
    /// moves for 0.25s per part. For two parts, the fades run from 0 to 0.25s and from 0.2 to
    /// 0.45s, and the ball moves for 0.5s.
    /// </summary>
    private void ActiveWaterParts(SpriteRenderer[] parts, Vector3 ballMoveTo)
    {
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].DOFade(1, 0.25f).SetDelay(i * 0.2f);
        }
        ball.transform.DOLocalMove(ballMoveTo, parts.Length * 0.25f);
    }
}
