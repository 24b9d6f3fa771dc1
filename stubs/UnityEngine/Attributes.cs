// Stand-in for Unity's RequireComponent and ContextMenu attributes: markers only, nothing acts on them.
using System;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu (string itemName)
		{
		}
	}
}
