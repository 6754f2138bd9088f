/*
 * Paints stones in order with an arrow marking the next one: each colour goes to the active stone,
 * the arrow moves on, and input is ignored until the arrow tween ends. After the last stone every
 * stone is checked; a mismatch plays an error and restarts from stone 0, while a full match drops
 * the key and enables its collider.
 */
using UnityEngine;
using DG.Tweening;

public class Level053Stones : MonoBehaviour {

	public Level053Stone [] stones;
	public Transform arrow;
	public bool isReady { get; private set; }
	public Collider2D key;
	public TutorialStar starKey;

	private int activeStoneId;

	void Start () {
		isReady = true;
	}

	public void AddedColor ( Color32 color ) {
		if ( isReady ) {
			AudioManager.Instance.PlaySound ( "Tap" );
			stones [ activeStoneId ].AddColor ( color );

			// With 3 stones the third colour lands on id 2 and triggers the check instead of
			// advancing.
			if ( activeStoneId == stones.Length - 1 ) {
				for ( int i = 0; i < stones.Length; i++ ) {
					if ( !stones [ i ].IsValidColor () ) {
						Reset ();
						break;
					}
					// Reached only if no earlier stone failed, since a failure breaks out of the
					// loop.
					if ( i == stones.Length - 1 ) {
						isReady = false;
						key.transform.DOLocalMoveY ( -2f, 1f ).SetEase ( Ease.InOutExpo ).OnComplete ( () => {
							PlaySound ();
							starKey.Show ();
							key.enabled = true;
						} );
					}
				}
			} else {
				isReady = false;
				activeStoneId += 1;
				MoveArrow ( activeStoneId );
			}
		}
	}

	public void Reset () {
		// isReady stays false until MoveArrow's tween back to stone 0 finishes.
		isReady = false;
		activeStoneId = 0;
		AudioManager.Instance.PlaySound ( "Error" );
		MoveArrow ( activeStoneId );
		for ( int i = 0; i < stones.Length; i++ ) {
			stones [ i ].Reset ();
		}
	}

	private void MoveArrow ( int stoneId ) {
		arrow.DOLocalMoveX ( stones [ stoneId ].transform.localPosition.x, 0.3f ).SetEase ( Ease.OutElastic ).OnComplete ( () => {
			isReady = true;
		} );
	}

	private void PlaySound () {
		AudioManager.Instance.PlaySound ( "Blow" );
		VibrateManager.Instance.Vibrate ( 0.2f, 100 );
	}
}
