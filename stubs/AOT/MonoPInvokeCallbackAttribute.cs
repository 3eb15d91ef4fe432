// Stand-in for Unity's AOT.MonoPInvokeCallbackAttribute: marks a static method that native code calls back
// through a delegate of the given type. It is only needed by Mono's ahead-of-time compiler; on .NET it does nothing.
using System;

namespace AOT
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
		}
	}
}
