// Stand-in for Everyplay (a video-recording service): supported, keeps the recording state and metadata, records nothing.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public static Dictionary<string, object> metadata = new Dictionary<string, object> ();
	static bool recording;

	public static bool IsSupported ()
	{
		return true;
	}

	public static bool IsRecordingSupported ()
	{
		return true;
	}

	public static void StartRecording ()
	{
		recording = true;
	}

	public static void StopRecording ()
	{
		recording = false;
	}

	public static bool IsRecording ()
	{
		return recording;
	}

	public static void SetMetadata (string key, object val)
	{
		metadata[key] = val;
	}

	public static void SetLowMemoryDevice (bool state)
	{
	}

	public static void SetMaxRecordingMinutesLength (int minutes)
	{
	}

	public static void PlayLastRecording ()
	{
		Debug.Log ("Everyplay PlayLastRecording");
	}
}
