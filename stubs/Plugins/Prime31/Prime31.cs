// Stand-in for the Prime31 plug-in: only its namespace, which the code imports.
namespace Prime31
{
    internal static class Namespace
    {
    }
}
