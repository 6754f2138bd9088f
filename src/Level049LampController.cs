/*
 * Feeds the positions of two lamps to the background material's _Light vector each frame until the
 * key Entity is used; using it disables the lamps' colliders, fades them out, resets the light and
 * scales the background up, then completes the level once the background has faded.
 */
using UnityEngine;
using DG.Tweening;

public class Level049LampController : MonoBehaviour {

	public Transform lamp;
	public Transform lamp1;
	public SpriteRenderer rend;
	public Entity keyEntity;
	public LocationController controller;

	private bool isComplete;

	void Start () {
		keyEntity.onUse.AddAction ( OnUse );
		keyEntity.zIndexOnDrag = -0.02f;
	}

	void Update () {
		if ( !isComplete ) {
			// Packs both lamps as two (x, y - 0.5) pairs in one Vector4, so the shader receives
			// two light points at once.
			rend.material.SetVector ( "_Light", new Vector4 ( lamp.localPosition.x, lamp.localPosition.y - 0.5f, lamp1.localPosition.x, lamp1.localPosition.y - 0.5f ) );
		}
	}

	private void OnUse () {
		isComplete = true;
		lamp.GetComponent<Collider2D> ().enabled = false;
		lamp1.GetComponent<Collider2D> ().enabled = false;

		lamp.GetComponent<SpriteRenderer> ().DOFade ( 0f, 0.5f );
		lamp1.GetComponent<SpriteRenderer> ().DOFade ( 0f, 0.5f ).OnComplete ( () => {
			rend.material.SetVector ( "_Light", new Vector4 ( 0f, 0.4f, 0f, 0.4f ) );
			lamp1.gameObject.SetActive ( false );
			lamp.localPosition = Vector3.zero;
			rend.transform.DOScale ( 10f, 0.5f );
		} );

		AudioManager.Instance.PlaySound ( "Unlock" );
		rend.DOFade ( 0f, 0.5f ).OnComplete ( () => {
			controller.CompleteLevel ();
		} );
	}
}
