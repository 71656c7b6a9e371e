/*
 * Android publisher that pairs the program with the Java object supplied at construction.
 */
using UnityEngine;

class NicoNicoPublisherAndroid : NicoNicoPublisher
{
	private AndroidJavaObject publishObject;

	public NicoNicoPublisherAndroid(Program program, AndroidJavaObject javaObject)
		: base(program)
	{
		this.publishObject = javaObject;
	}
}
