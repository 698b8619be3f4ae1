/*
 * Wraps one loaded AssetBundle and the asset loaded from it under the bundle's own name. It counts
 * how often that asset is handed out and pools returned component instances for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class BundleContainer
{
	AssetBundle bundle;
	Object mainObject;
	int bundleUsed = 0;
	string bundleName = string.Empty;

	public BundleContainer(System.Type type, string _name, AssetBundle _bundle)
	{
		bundleName = _name;

		bundle = _bundle;
		mainObject = bundle.Load(_name, type);
	}

	public int BundleCount { get { return bundleUsed;} }
	public bool IsUsed { get { return bundleUsed > 0; } }

	Queue<Component> instances = new Queue<Component>();

	/// <summary>
	/// Clear
	/// </summary>
	public void Clear()
	{
		while (instances.Count > 0)
		{
			Component com = instances.Dequeue();
			Object.Destroy(com.gameObject);
		}

		// Passing true also unloads objects loaded from the bundle; instances still checked out
		// are not destroyed here, only the queued ones.
		bundle.Unload(true);
		mainObject = null;
	}

	/// <summary>
	///  Gets the main asset
	/// </summary>
	public Object GetMainAsset()
	{
		bundleUsed++;
		return mainObject;
	}

	/// <summary>
	/// Gets the instance
	/// </summary>
	public Component GetInstance()
	{
		bundleUsed++;

		if (instances.Count > 0)
		{
			Component com = instances.Dequeue();
			return com;
		}
		return Object.Instantiate(mainObject) as Component;
	}

	/// <summary>
	/// Restore the specified GameObject
	/// </summary>
	public void Restore(Component obj)
	{
		// The count drops even when obj is null, and a null obj is not pooled.
		bundleUsed--;

		if(obj != null)
			instances.Enqueue(obj);
	}
}
