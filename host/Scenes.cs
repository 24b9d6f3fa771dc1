// Registers the scene builders; each scene is built in its own file.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Register ()
		{
			Engine.RegisterScene ("startScene", StartScene);
			Engine.RegisterScene ("menuScene", MenuScene);
			Engine.RegisterScene ("mapScene", MapScene);
			Engine.RegisterScene ("mainScene", MainScene);
			Engine.RegisterScene ("maincoScene", MaincoScene);
		}
	}
}
