/*
 * Singleton that declares no members of its own.
 */
using UnityEngine;

public class RuntimeDatas : Singleton<RuntimeDatas>
{

}
