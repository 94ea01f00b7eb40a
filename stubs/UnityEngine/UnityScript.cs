// Stand-in for UnityScript's runtime (beside the Unity engine stand-in): the two calls that
// UnityScript-converted files make to walk a collection.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
		public static void Update(IEnumerator e, object newValue) { }
	}
}
