/*
 * Declares gs, an internal class with no members.
 */
using UnityEngine;

class gs
{
		
}
