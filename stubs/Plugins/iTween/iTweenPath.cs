// Stand-in for iTweenPath (iTween plug-in): a path set in the inspector, only referenced.
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
}
