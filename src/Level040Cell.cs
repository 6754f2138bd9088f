/*
 * A grid cell's type; GetState returns its enum index (EMPTY 0, WALL 1, WHOLE 2).
 */
using UnityEngine;

public class Level040Cell : MonoBehaviour {
	public State state;

	public enum State {
		EMPTY,
		WALL,
		WHOLE
	}

	public int GetState() {
		return (int) state;
	}
}
