using UnityEngine;

/// <summary>
/// Marks the guide, DORRODOR, so that the levels can find and turn it.
/// </summary>
public class PositionStabilizerMainDORRODOR : MonoBehaviour
{
}
