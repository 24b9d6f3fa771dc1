// The prefab factories: blank placeholders with just the parts the scripts look for.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class Prefabs
	{
		const int Levels = 101;
		// The road runs along z from RoadStart to RoadEnd, its top at y 0, 24 wide; targetSphere sits 20 short of its far end,
		// so that the finish (targetSphere.z + 11) stands on the road and an endless segment starts 100 back from it.
		public const float TargetZ = 600f;
		const float RoadStart = -30f, RoadEnd = 620f, HalfWidth = 12f;
		// The straight line x 0 passes the point boxes, the three stars and one obstacle; the right lane (x 8) holds
		// three more obstacles (a block named "object", the windmill, the moving block), the left lane a prop facing the car.
		static readonly float[] BoxZ = { 50f, 80f, 170f, 200f, 300f, 340f, 470f, 500f };
		static readonly float[] StarZ = { 120f, 260f, 400f };
		const float ObstacleZ = 230f;

		static List<lookatscript> props = new List<lookatscript> ();
		static GameObject followed;

		public static void Register ()
		{
			props.Clear ();
			followed = null;
			for (int n = 1; n <= Levels; n++)
				Engine.RegisterPrefab ("levels/level" + n + "Obj", Level);
			Engine.RegisterPrefab ("gameObjects/Finish", Finish);
			Engine.RegisterPrefab ("gameObjects/checkpoint", Checkpoint);
			Engine.RegisterPrefab ("gameObjects/collectpointschng", () => {
				GameObject go = Build.Obj ("collectpointschng", null, typeof (MeshFilter));
				go.GetComponent<MeshFilter> ().sharedMesh = new Mesh { name = "collectpoint" };
				return go;
			});
			for (int n = 1; n <= 3; n++) {
				string name = "piece" + n;
				Engine.RegisterPrefab ("gameObjects/" + name, () => Build.Box (name, null, Vector3.zero, new Vector3 (0.5f, 0.5f, 0.5f), "pieces", false, true));
			}
		}

		// The car that the levels' lookatscript props face: a scene builder names its player's car before a level loads.
		public static void Follow (GameObject car)
		{
			followed = car;
			foreach (lookatscript look in props)
				look.car = car;
		}

		static GameObject Level ()
		{
			GameObject level = Build.Obj ("level", null);
			level.tag = "levels";
			Transform t = level.transform;
			Build.Box ("road", t, new Vector3 (0f, -0.5f, (RoadStart + RoadEnd) / 2f), new Vector3 (2f * HalfWidth, 1f, RoadEnd - RoadStart), "road");
			GameObject target = Build.Obj ("targetSphere", t);
			target.transform.localPosition = new Vector3 (0f, 0.5f, TargetZ);
			Build.Obj ("stopCube", t).transform.localPosition = new Vector3 (0f, 0.5f, TargetZ + 5f);
			for (int i = 0; i < StarZ.Length; i++)
				Build.Box ("star" + (i + 1), t, new Vector3 (0f, 1f, StarZ[i]), new Vector3 (2f, 2f, 2f), "stars", true);
			foreach (float z in BoxZ)
				Build.Box ("point", t, new Vector3 (0f, 1f, z), new Vector3 (2f, 2f, 2f), "boxdestroy", true).AddComponent<MeshFilter> ();
			// Obstacles are 2 deep and reach from 4 below the road's top to 4 above it, so that a car running into one
			// (up to one step, 3.06) is pushed back out of it, not up onto it or down into the road.
			Build.Box ("obstacle", t, new Vector3 (0f, 0f, ObstacleZ), new Vector3 (5f, 8f, 2f), "deductscore");
			Build.Box ("object", t, new Vector3 (8f, 0f, 150f), new Vector3 (6f, 8f, 2f), "Untagged");
			Build.Box ("windmill", t, new Vector3 (8f, 0f, 430f), new Vector3 (6f, 8f, 2f), "deductscore").AddComponent<windmill> ().y = true;
			movingobject moving = Build.Box ("movingblock", t, new Vector3 (7f, 0f, 540f), new Vector3 (4f, 8f, 2f), "Untagged").AddComponent<movingobject> ();
			moving.distance = 3f;
			moving.speed = 2f;
			lookatscript look = Build.Obj ("lookatprop", t, typeof (lookatscript)).GetComponent<lookatscript> ();
			look.transform.localPosition = new Vector3 (-8f, 3f, 300f);
			look.car = followed ?? target;
			props.Add (look);
			// Catches what falls off the road (the debris), below the depth (y -10) at which a falling car is lost and the reach (50)
			// of the rays by which a car tells it is over ground. A crash pushes its debris to about 170 along z, so that debris
			// leaving the road's end meets the catcher some 650 further on.
			Build.Box ("roaddestroy", t, new Vector3 (0f, -70f, RoadEnd), new Vector3 (200f, 2f, 1800f), "road").AddComponent<roaddestroy> ();
			return level;
		}

		// logicScript puts the finish 5 up and scales it by 0.2: the box spans y -5 to 15 (into the road, as the obstacles) and 4 along z.
		static GameObject Finish ()
		{
			return Build.Box ("Finish", null, Vector3.zero, new Vector3 (120f, 100f, 20f), "FinishLine");
		}

		// The endless checkpoint marker (no collider, which the retag passes would turn into road) with a burst that removes itself.
		static GameObject Checkpoint ()
		{
			GameObject go = Build.Obj ("checkpoint", null);
			go.tag = "checkpoints";
			Build.Obj ("checkpointburst", go.transform, typeof (ParticleSystem), typeof (CFX_ShurikenThreadFix), typeof (CFX_AutoDestructShuriken));
			return go;
		}
	}
}
