/*
 * Returns the assembly that holds these resources, for callers that need to locate them.
 */
using System.Reflection;

namespace ZALVIREX.Resources;

public static class ResourceReference
{
	public static Assembly GetAssembly()
	{
		return typeof(ResourceReference).Assembly;
	}
}
