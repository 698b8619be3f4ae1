/*
 * Callback type taking a GameObject and a Hashtable of settings.
 */
using UnityEngine;

using System.Collections;


public delegate void ShakeFunc(GameObject target, Hashtable hashTable );
