/*
 * Four corner positions, numbered zero to three, as serialisable enum values.
 */
using System;

[Serializable]
public enum iconLocation
{
	BottomRight = 0,
	BottomLeft = 1,
	TopRight = 2,
	TopLeft = 3,
}
