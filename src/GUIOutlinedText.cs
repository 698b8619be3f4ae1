using UnityEngine;

/// <summary>
/// Outlined text component held by CardUnit._Text. Nothing in the code calls it.
/// </summary>
public class GUIOutlinedText : MonoBehaviour
{
}
