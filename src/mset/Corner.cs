/*
 * Lists the four corners of a rectangle as top/bottom, left/right pairs.
 */
using UnityEngine;

namespace mset {
	public enum Corner
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

}
