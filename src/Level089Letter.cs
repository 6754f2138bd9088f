/*
 * Holds the one-character string that Level089Line compares with its validValue.
 */
using UnityEngine;

public class Level089Letter : MonoBehaviour
{
	public string value;
}
