using UnityEngine;

/// <summary>
/// Marks the root of the main menu layout; UIStore reads whether it is active.
/// </summary>
public class UIMainMenuGetter : MonoBehaviour { }
