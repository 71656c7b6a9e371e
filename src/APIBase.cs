/*
 * Generic MonoBehaviour with an Interface string and a callback-style Request(parameters,
 * completed, error, progress) signature.
 */
using UnityEngine;
using System;
using System.Collections;

public class APIBase<T> : MonoBehaviour
{
	public string Interface = string.Empty;

	public void Request (Hashtable @params,Action onCompleted,Action onError,Action<float> onProgressChange)
	{
	}
}
