using UnityEngine;

/// <summary>
/// The network spinner (loading/Prefabs/indicator_spin) on the loading node; UIManager counts the
/// ShowIndicator/HideIndicator calls and destroys it.
/// </summary>
public class ProgressIndicatorController : MonoBehaviour
{
}
