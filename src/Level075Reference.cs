/*
 * Holds one shape's points and the point the stroke has reached.
 */
using UnityEngine;

public class Level075Reference : MonoBehaviour {

	public Level075Point[] points;
	public Level075Point currentPoint;
}
