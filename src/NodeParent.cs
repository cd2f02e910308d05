/*
 * Holds an ordered array of transforms that serves as a path.
 */
using UnityEngine;

public class NodeParent : MonoBehaviour
{
	public Transform[] myPath;
}
