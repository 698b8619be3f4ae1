/*
 * Recycles copies of one prefab parented under this object. Awake pre-creates preLoadCount copies,
 * GetObject dequeues one or instantiates a new one when the queue is empty, and Restore reparents,
 * deactivates and requeues a returned copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour
{
	public int preLoadCount = 0;

	Queue<GameObject> m_queue = new Queue<GameObject>();

	public GameObject prefab = null;
	private Transform chachedTransform;

	private void Awake()
	{
		chachedTransform = transform;
		for(int i = 0; i < preLoadCount; ++i)
		{
			m_queue.Enqueue(_CreateObject());
		}
	}

	public void Restore(GameObject go)
	{
		go.transform.parent = chachedTransform;
		NGUITools.SetActive(go, false);
		m_queue.Enqueue(go);
	}

	/// <summary>
	/// Either way the object comes back inactive, so the caller must activate it.
	/// </summary>
	public GameObject GetObject()
	{
		if(m_queue.Count > 0)
			return m_queue.Dequeue();

		return _CreateObject();
	}

	private GameObject _CreateObject()
	{
		GameObject go = Instantiate(prefab) as GameObject;
		NGUITools.SetActive(go, false);
		go.transform.parent = chachedTransform;
		return go;
	}
}
