/*
 * Chooses whether sharing sends plain text or an image with text.
 */
using System;

[Serializable]
public enum ShareMode
{
	Text = 0,
	Image = 1,
}
