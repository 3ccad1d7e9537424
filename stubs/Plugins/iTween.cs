// Stand-in for iTween (Bob Berkebile, pixelplacement): the moves end at once, with no animation.
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Puts the object at the world position at once.
	/// </summary>
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		target.transform.position = position;
	}

	/// <summary>
	/// Turns the object to the world Euler angles at once.
	/// </summary>
	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Quaternion q = target.transform.rotation;
		q.eulerAngles = rotation;
		target.transform.rotation = q;
	}
}
