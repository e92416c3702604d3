using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Image widget: wraps the UnityEngine.UI.Image of its own GameObject (added when the object has
/// none). Also names the stored pictures: S3Image is the kind of picture, S3Entity the kind of
/// owner (the folder of the picture's path).
/// </summary>
public class BSImg : MonoBehaviour
{
	public enum S3Image { profile, banner }

	public enum S3Entity { user, competition, organizer, events, tours }

	protected Image __image;

	protected void Awake()
	{
		getImage();
	}

	/// <summary>
	/// The wrapped Image, added to this GameObject on first need.
	/// </summary>
	protected Image getImage()
	{
		if (__image == null) {
			__image = GetComponent<Image>();
			if (__image == null) {
				__image = gameObject.AddComponent<Image>();
			}
		}
		return __image;
	}

	/// <summary>
	/// Tints the image with a named colour of the stylesheet (white for an unknown name).
	/// </summary>
	public void setColor(string _colorName)
	{
		getImage().color = ISStylesheet.GetColor(_colorName);
	}
}
