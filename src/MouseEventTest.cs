using UnityEngine;
/// <summary>
/// 测试类
/// </summary>
public class MouseEventTest : MonoBehaviour
{

	void Start()
	{
		
	}

	void Update()
	{
	}
}
