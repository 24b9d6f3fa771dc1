// Stand-in for Unity's Light: a placeholder component, lights nothing.
namespace UnityEngine
{
	public class Light : Behaviour
	{
	}
}
