/*
 * Callback type that receives one MSG_BOX_RETURN value as its argument.
 */
using UnityEngine;



public delegate void fnMessageBoxReturn( MSG_BOX_RETURN ret );
