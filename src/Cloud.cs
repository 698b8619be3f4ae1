/*
 * Plain serializable data record pairing a cloud object with its follower, speed and start
 * position.
 */
using UnityEngine;
using System;

[Serializable]
public class Cloud
{
	public float m_MoveSpeed;

	public GameObject m_Cloud;

	public GameObject m_CloudFollower;

	public Vector3 m_OriginalLocalPos;
}
