/*
 * Subclass of TouchEventItem that adds no members, so it behaves as its base.
 */
using UnityEngine;

public class Chapter1PostEvent2 : TouchEventItem
{
	
}
