using System;
using UnityEngine;
using UnityEngine.Assertions;

namespace PixelCustomMenuSystem
{
	public static class RectTransformHelper
	{
		/// <summary>
		/// This takes a RectTransform and obtains the position to the edges
		/// in the canvas coordinate reference.
		/// </summary>
		/// <param name="rectTransform">Rect transform.</param>
		/// <param name="edge">Edge.</param>
		/// <param name="canvasRectTransform">Canvas rect transform.</param>
		/// <param name="canvasCamera">Canvas camera.</param>
		public static float GetEdgeCanvasPosition( this RectTransform rectTransform, RectTransform.Edge edge, RectTransform canvasRectTransform, Camera canvasCamera )
		{

			switch ( edge )
			{
				case RectTransform.Edge.Left:
					// The pivot is treated as the center, so the edge is center ± half the size.
					// Example: center x 100 and width 40 give left 80 and right 120.
					Vector2 leftPosition = Vector2Helper.WorldToCanvasPosition( rectTransform.position, canvasRectTransform, canvasCamera );
					return leftPosition.x - ( rectTransform.rect.width / 2 );

				case RectTransform.Edge.Right:
					Vector2 rightPosition = Vector2Helper.WorldToCanvasPosition( rectTransform.position, canvasRectTransform, canvasCamera );
					return rightPosition.x + ( rectTransform.rect.width / 2 );

				case RectTransform.Edge.Top:
					Vector2 topPosition = Vector2Helper.WorldToCanvasPosition( rectTransform.position, canvasRectTransform, canvasCamera );
					return topPosition.y + ( rectTransform.rect.height / 2 );

				case RectTransform.Edge.Bottom:
					Vector2 bottomPosition = Vector2Helper.WorldToCanvasPosition( rectTransform.position, canvasRectTransform, canvasCamera );
					return bottomPosition.y - ( rectTransform.rect.height / 2 );

				default:
					// Only the four edge values are accepted.
					throw new ArgumentOutOfRangeException( "edge", edge, null );
			}
		}

		/// <summary>
		/// This takes a RectTransform and obtains the position to the edges
		/// in the World coordinate reference.
		/// </summary>
		/// <param name="rectTransform">Rect transform.</param>
		/// <param name="offset">Offset.</param>
		/// <param name="edge">Edge.</param>
		/// <param name="canvasRectTransform">Canvas rect transform.</param>
		/// <param name="canvasCamera">Canvas camera.</param>
		public static Vector3 GetEdgeWorldPosition( this RectTransform rectTransform, Vector2 offset, RectTransform.Edge edge, RectTransform canvasRectTransform, Camera canvasCamera )
		{

			switch ( edge )
			{
				case RectTransform.Edge.Left:
				case RectTransform.Edge.Right:
					// Only the axis across the edge goes through canvas space. Here offset.x is
					// added in canvas units, while offset.y is added directly in world units.
					return new Vector3(
						CanvasToWorldValue( GetEdgeCanvasPosition( rectTransform, edge, canvasRectTransform, canvasCamera ) + offset.x, canvasRectTransform, canvasCamera ),
						rectTransform.position.y + offset.y,
						rectTransform.position.z
						);

				case RectTransform.Edge.Top:
				case RectTransform.Edge.Bottom:
					Vector3 position = rectTransform.position;
					// For top and bottom, offset.x is in world units and offset.y is in canvas
					// units.
					return new Vector3(
						position.x + offset.x,
						CanvasToWorldValue( GetEdgeCanvasPosition( rectTransform, edge, canvasRectTransform, canvasCamera ) + offset.y, canvasRectTransform, canvasCamera, false ),
						rectTransform.position.z
						);

				default:
					throw new ArgumentOutOfRangeException( "edge", edge, null );
			}
		}

		/// <summary>
		/// This takes a canvas position and converts it to a world position.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="canvas">Canvas.</param>
		/// <param name="camera">Camera.</param>
		/// <param name="isX">If set to <c>true</c> is x.</param>
		static float CanvasToWorldValue( float value, RectTransform canvas, Camera camera, bool isX = true )
		{
			if ( isX )
			{
				// Turns a pivot-relative canvas coordinate into a 0..1 viewport fraction. Example:
				// width 800, pivot 0.5, value -200 gives (-200 + 400) / 800 = 0.25. This assumes
				// the canvas spans the whole camera viewport.
				value += canvas.sizeDelta.x * canvas.pivot.x;
				value = value / canvas.sizeDelta.x;
				// A z of 0 is the distance from the camera, so the mapping is meaningful only for
				// an orthographic camera.
				return camera.ViewportToWorldPoint( new Vector3( value, 0, 0 ) ).x;
			}
			else
			{
				value += canvas.sizeDelta.y * canvas.pivot.y;
				value = value / canvas.sizeDelta.y;
				return camera.ViewportToWorldPoint( new Vector3( 0, value, 0 ) ).y;
			}
		}
	}
}
