// Stand-in for NGUI: UIWidgetContainer, the base class of NGUI's interactive components.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour { }
