using UnityEngine;

//标记动态创建的场景对象
public class DynamicObj : MonoBehaviour
{
}
