using UnityEngine;

/// <summary>
/// What can be locked on.
/// </summary>
public class Actor : MonoBehaviour
{
}
