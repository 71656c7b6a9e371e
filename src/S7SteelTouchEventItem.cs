/*
 * A touch item with no behavior of its own besides its base type.
 */
using UnityEngine;

public class S7SteelTouchEventItem : TouchEventItem 
{
   
}
