/*
 * Unity component exposing one public GameObject field, settable in the Inspector; it defines no
 * behaviour.
 */
using UnityEngine;



public class GameStart : MonoBehaviour
{
	public GameObject	goStartButton;
}
