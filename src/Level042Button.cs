using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The claw machine's button: each press opens or closes the grab hooks of the chain.
/// </summary>
public class Level042Button : MonoBehaviour, IPointerClickHandler {
	public Level042Chain chain;

	public void OnPointerClick(PointerEventData eventData) {
		chain.ChangeStateHoldMechanism();
	}
}
