/*
 * Moves a dot across the frame in steps, drawing the six values as a curve. It starts at the left,
 * at value[0]'s height. It then alternates a move right with a move to the height of the next
 * value, ends at the right edge, fades and starts again. Each pass reads the live values, so
 * weight changes show on the next pass.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Level090Dot : MonoBehaviour {

    public Level090Controller frameController;
    private SpriteRenderer rend;

    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        StartCoroutine(MoveDot());
    }

    public IEnumerator MoveDot()
    {
        // The completion flag is read only when a pass starts, so a pass already running finishes,
        // and after the win no new pass begins.
        if (!frameController.IsComplete)
        {
			transform.localPosition = new Vector3(-0.75f, GetHight(frameController.value[0]), -0.01f);
			rend.DOFade(1, 0.01f);
            transform.DOLocalMoveX(-0.47f, 0.3f);
            // Each wait equals the 0.3 s tween, so the right and up-or-down moves run one after
            // another, forming steps.
            yield return new WaitForSeconds(0.3f);
            transform.DOLocalMoveY(GetHight(frameController.value[1]), 0.3f);
            yield return new WaitForSeconds(0.3f);
            transform.DOLocalMoveX(-0.23f, 0.3f);
            yield return new WaitForSeconds(0.3f);
            transform.DOLocalMoveY(GetHight(frameController.value[2]), 0.3f);
            yield return new WaitForSeconds(0.3f);
            transform.DOLocalMoveX(0f, 0.3f);
            yield return new WaitForSeconds(0.3f);
            transform.DOLocalMoveY(GetHight(frameController.value[3]), 0.3f);
            yield return new WaitForSeconds(0.3f);
            transform.DOLocalMoveX(0.23f, 0.3f);
            yield return new WaitForSeconds(0.3f);
            transform.DOLocalMoveY(GetHight(frameController.value[4]), 0.3f);
            yield return new WaitForSeconds(0.3f);
            transform.DOLocalMoveX(0.47f, 0.3f);
            yield return new WaitForSeconds(0.3f);
            transform.DOLocalMoveY(GetHight(frameController.value[5]), 0.3f);
            yield return new WaitForSeconds(0.3f);
            // The last move's callback starts the next pass, after a 0.09 s delay and a 0.01 s
            // fade. The loop is chained through tween callbacks, not a loop inside the coroutine.
            transform.DOLocalMoveX(0.75f, 0.3f).OnComplete(() => {
			rend.DOFade(0, 0.01f).SetDelay(0.09f).OnComplete(()=> { 
				transform.localPosition = new Vector3(-0.75f, GetHight(frameController.value[0]), -0.01f);
				StartCoroutine(MoveDot());
			});
                
            });           
        }
    }
	
	/// <summary>
	/// Maps values 0–4 to heights from -0.4 to 0.4 in steps of 0.2; for example, 3 gives 0.2. Any
	/// other value gives 0, the same as 2.
	/// </summary>
	public float GetHight(int value)
	{
		switch(value)
		{
			case 0 : return -0.4f;
			case 1 : return -0.2f;
			case 2 : return 0f;
			case 3 : return 0.2f;
			case 4 : return 0.4f;
			default : return 0f;
		}
	}
}
