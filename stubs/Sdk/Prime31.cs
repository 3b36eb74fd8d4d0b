// Stand-in for the Prime31 plugin namespace: two game files import it, no member of it is used.
namespace Prime31
{
	// Another assembly only sees a namespace that holds a type (an empty namespace gives error CS0246 there).
	internal static class Prime31Namespace
	{
	}
}
