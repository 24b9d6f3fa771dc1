// Stand-in for Unity's Animator: Play records the state's name, animates nothing.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public string currentState { get; private set; }

		public void Play (string stateName)
		{
			currentState = stateName;
		}
	}
}
