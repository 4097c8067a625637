// Stand-in for the engine's script runtime: the array helper that the compiled scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// A new array of the element type holding the first array's items, then the second's.
		public static Array AddArrays(Type elementType, Array first, Array second)
		{
			Array result = Array.CreateInstance(elementType, first.Length + second.Length);
			Array.Copy(first, result, first.Length);
			Array.Copy(second, 0, result, first.Length, second.Length);
			return result;
		}
	}
}
