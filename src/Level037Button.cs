/*
 * A bell button that sends its value string to Level037BtnController on each accepted click.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level037Button : MonoBehaviour, IPointerClickHandler {
	public Transform bell;
	public string value;
	public Level037BtnController btnController;
	public TutorialStar star;

	private bool isActive;
	
	private void Start() {
		star.Show();
	}

	public void OnPointerClick(PointerEventData eventData) {
		// isActive blocks clicks until the 0.3-second bell shake ends, so rapid taps add only one
		// value per shake.
		if (!isActive) {
			star.Complete();
			isActive = true;
			AudioManager.Instance.PlaySound("Bell");
			bell.DOShakeRotation(0.3f, new Vector3(0, 0, 20), 10, 90, true).OnComplete(delegate {
				isActive = false;
			});
			btnController.PutValue(value);
		}
	}
}
