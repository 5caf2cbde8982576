/*
 * Converts a world position to canvas-local coordinates by scaling the camera's viewport point by
 * the canvas size, then offsetting it by the pivot.
 */
using UnityEngine;

public static class Vector2Helper
{
	public static Vector2 WorldToCanvasPosition(this Vector3 position,RectTransform canvas,Camera camera)
	{
		Vector2 output= camera.WorldToViewportPoint(position);
		output.x=output.x*canvas.sizeDelta.x;
		output.y=output.y*canvas.sizeDelta.y;
		// Example: for a canvas of 800x600 with pivot (0.5, 0.5), viewport (0.75, 0.5) scales to
		// (600, 300) and then shifts to (200, 0).
		output.x-=canvas.sizeDelta.x*canvas.pivot.x;
		output.y-=canvas.sizeDelta.y*canvas.pivot.y;
		return output;

	}
}
