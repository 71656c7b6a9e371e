/*
 * Parameterless callback that returns an IJsonWrapper instance when it is called.
 */
namespace LitJson
{
	public delegate IJsonWrapper WrapperFactory ();
}
