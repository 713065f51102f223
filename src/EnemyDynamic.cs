using UnityEngine;

/// <summary>
/// 好友动态, on "Dynamic". jsonChange finds it; nothing calls it yet.
/// </summary>
public class EnemyDynamic : MonoBehaviour
{
}
