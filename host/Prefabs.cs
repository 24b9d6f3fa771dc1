// The prefab factories: blank placeholders with just the parts the scripts look for.
using UnityEngine;

namespace Host
{
	public static class Prefabs
	{
		public static void Register ()
		{
		}
	}
}
