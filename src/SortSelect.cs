/*
 * Callback type that receives a chosen CARD_SORT value as its argument.
 */
using UnityEngine;



public delegate void SortSelect( CARD_SORT sort );
