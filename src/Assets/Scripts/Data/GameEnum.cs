/*
 * Declares GameEnum as a class with no members.
 */
using UnityEngine;

public class GameEnum
{
}
