/*
 * A touch event that adds no behavior to TouchEventItem.
 */
using UnityEngine;

public class Chapter1CatEvent : TouchEventItem {
	
}
