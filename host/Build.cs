// Helpers that build scene objects in code, in place of Unity's scene and prefab files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Build
	{
		public static GameObject Obj (string name, Transform parent, params Type[] components)
		{
			GameObject go = new GameObject (name, components);
			if (parent != null)
				go.transform.SetParent (parent, false);
			return go;
		}

		// A UI object: a RectTransform and the given components; a Button also gets its Image and a child Text.
		public static GameObject UI (string name, Transform parent, params Type[] components)
		{
			GameObject go = Obj (name, parent, components.Prepend (typeof (RectTransform)).ToArray ());
			if (go.GetComponent<Button> () != null) {
				go.GetComponent<Button> ().image = go.GetComponent<Image> () ?? go.AddComponent<Image> ();
				UI ("Text", go.transform, typeof (Text));
			}
			return go;
		}

		public static T UI<T> (string name, Transform parent) where T : Component => UI (name, parent, typeof (T)).GetComponent<T> ();

		// A button with its label.
		public static GameObject Button (string name, Transform parent, string label)
		{
			GameObject go = UI (name, parent, typeof (Button));
			go.GetComponentInChildren<Text> ().text = label;
			return go;
		}

		// A panel that scripts move between the positions and scales of its UITransformHandler; it starts at the inactive position.
		public static UITransformHandler Slide (GameObject go, Vector3 active, Vector3 inactive)
		{
			UITransformHandler h = go.GetComponent<UITransformHandler> () ?? go.AddComponent<UITransformHandler> ();
			h.activePosition = active;
			h.inActivePosition = go.transform.localPosition = inactive;
			h.activeScale = Vector3.one;
			h.inActiveScale = Vector3.zero;
			return h;
		}

		// A camera, with the image effects that the host puts on every camera.
		public static Camera Camera (string name, string tag, Transform parent)
		{
			GameObject go = Obj (name, parent, typeof (Camera), typeof (BloomOptimized), typeof (ColorCorrectionCurves));
			go.tag = tag;
			return go.GetComponent<Camera> ();
		}

		// A box collider with its own Rigidbody (kinematic unless it moves), as the scripts test col.rigidbody.tag.
		public static GameObject Box (string name, Transform parent, Vector3 position, Vector3 size, string tag, bool trigger = false, bool moving = false)
		{
			GameObject go = Obj (name, parent, typeof (BoxCollider), typeof (Rigidbody));
			go.tag = tag;
			go.transform.localPosition = position;
			go.GetComponent<BoxCollider> ().size = size;
			go.GetComponent<BoxCollider> ().isTrigger = trigger;
			go.GetComponent<Rigidbody> ().isKinematic = !moving;
			return go;
		}

		// Fills a script's unset public references with new objects named after the field and carrying the field's type.
		// Arrays get the lengths given; their elements are named after the field and the index.
		public static void Fill (Component script, Transform holder, params (string field, int length)[] arrays)
		{
			foreach (FieldInfo f in script.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				object value = f.GetValue (script);
				if (f.FieldType.IsArray) {
					Type element = f.FieldType.GetElementType ();
					int length = arrays.FirstOrDefault (a => a.field == f.Name).length;
					if (!typeof (UnityEngine.Object).IsAssignableFrom (element) || (value != null && ((Array)value).Length >= length))
						continue;
					Array array = Array.CreateInstance (element, length);
					for (int i = 0; i < length; i++)
						array.SetValue (Make (element, f.Name + i, holder), i);
					f.SetValue (script, array);
				} else if (typeof (UnityEngine.Object).IsAssignableFrom (f.FieldType) && (UnityEngine.Object)value == null)
					f.SetValue (script, Make (f.FieldType, f.Name, holder));
			}
		}

		public static UnityEngine.Object Make (Type type, string name, Transform holder)
		{
			if (type == typeof (GameObject))
				return UI (name, holder);
			if (type == typeof (Camera))
				return Camera (name, "Untagged", holder);
			if (type == typeof (Canvas))
				return UI (name, holder, typeof (Canvas), typeof (CanvasGroup)).GetComponent<Canvas> ();
			if (typeof (Component).IsAssignableFrom (type))
				return UI (name, holder, type).GetComponent (type.Name);
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance (type);
			asset.name = name;
			return asset;
		}

		// Each name in turn, as a child of the one before.
		public static Transform Path (Transform parent, params string[] names)
		{
			foreach (string name in names)
				parent = (parent.FindChild (name) ?? UI (name, parent).transform);
			return parent;
		}
	}
}
