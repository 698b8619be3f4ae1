/*
 * Pairs a LOADERSTATE value with a boolean loaded flag.
 */
using UnityEngine;


public class LoaderState
{
	public LOADERSTATE 	_LoadObj;
	public bool 		_bLoaded;
}
