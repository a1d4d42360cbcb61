/*
 * Holds a file name and index set in the Inspector; Start does nothing.
 */
using UnityEngine;

public class SetUIPosition : MonoBehaviour
{
	public string fileName;
	public int nameIndex;

	void Start ()
	{
	}
}
