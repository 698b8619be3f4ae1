using UnityEngine;
using p31.persistence;
using p31.util;



public class GameStart : MonoBehaviour
{
	/// <summary>
	/// Unity serializes this public field; it stays null until something assigns it.
	/// </summary>
	public GameObject	goStartButton;
}
