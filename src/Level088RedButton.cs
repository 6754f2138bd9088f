/*
 * Checks the on/off states of the front buttons against pattern validValues[step] at the bottom of
 * each press animation. A full match lights lamps[step] and advances step. Any mismatch only
 * resets the buttons. After the third match it disables its own collider and the button colliders,
 * opens the doors, and finally enables buttonInBox.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level088RedButton : MonoBehaviour, IPointerClickHandler
{
	public Level088ButtonInFrontOfBox[] buttons;
	public Level088Lamp[] lamps;
	public string[] validValues;
	public Collider2D buttonInBox;
	public Transform leftDoor;
	public Transform rightDoor;
	public TutorialStar starRedButton;
	
	private int step;
	
	private void Start()
	{
		starRedButton.Show();
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		// Three correct patterns finish the puzzle; validValues and lamps need at least three
		// entries each. A press still running is finished first, as its check may end the puzzle.
		transform.DOKill(true);
		// Once step reaches 3, further presses do nothing.
		if (step < 3)
		{
			transform.DOScaleX(1.5f, 0.03f).SetDelay(0.07f);
			// The check runs when the button reaches its lowest point, so the result decides
			// whether it springs back up or stays down.
			transform.DOLocalMoveY(1.45f, 0.1f).OnComplete(()=>{
				transform.DOScaleX(1, 0.05f);
				CheckButtons();
				if (step < 3)
				{
					transform.DOLocalMoveY(1.5f, 0.1f);
				}
				else
				{
					starRedButton.Complete();
					GetComponent<Collider2D>().enabled = false;
					for (int i = 0; i < buttons.Length; i++)
					{
						buttons[i].GetComponent<Collider2D>().enabled = false;
					}
					// The right door starts when the left one starts, after the 0.4 s delay. The
					// box button becomes clickable only once the right door has finished.
					leftDoor.DOLocalMoveX(-0.85f, 0.7f).SetEase(Ease.InExpo).SetDelay(0.4f).OnStart(() => {
						AudioManager.Instance.PlaySound("Leaves");
						rightDoor.DOLocalMoveX(0.7f, 0.7f).SetEase(Ease.InExpo).OnComplete(()=>{
							buttonInBox.enabled = true;
						});
					});
				}
			});
		}
	}
	
	private void CheckButtons()
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			// Each character of the pattern is one digit, compared with the IsActive (0 or 1) of
			// the button at the same index. For example, "101" with three buttons means the first
			// and third are on. The pattern must hold at least buttons.Length digits, or Substring
			// or Parse throws.
			if (buttons[i].IsActive != int.Parse(validValues[step].Substring(i, 1)))
			{
				AudioManager.Instance.PlaySound("Error");
				// A wrong state turns every button off and leaves step unchanged, so the same
				// pattern must be entered again.
				DeactivateButtons();
				break;
			}
			
			if (i == buttons.Length - 1)
			{
				AudioManager.Instance.PlaySound("Spell");
				// A full match also clears the buttons, so each pattern starts from all off.
				DeactivateButtons();
				lamps[step].AciveLamp();
				step++;
			}
		}
	}
	
	private void DeactivateButtons()
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].ActiveButton(false);
		}
	}
}
