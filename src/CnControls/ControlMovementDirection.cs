/*
 * Flags enum for movement axes; Both is the bitwise union of Horizontal and Vertical, value 3.
 */
using UnityEngine;

namespace CnControls {
	[System.Flags]
	public enum ControlMovementDirection {
		Horizontal = 1,
		Vertical = 2,
		Both = Horizontal | Vertical
	} 
}
