/*
 * An empty MonoBehaviour: it declares no fields or methods and adds no behavior.
 */
using UnityEngine;
using dradevan.Tools;

public class PackAPK : MonoBehaviour
{
}
