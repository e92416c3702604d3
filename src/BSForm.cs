using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A container of form fields: the BSFormField components under it.
/// </summary>
public class BSForm : MonoBehaviour
{
	/// <summary>
	/// The value of the field with that id under this form; "" when there is none.
	/// </summary>
	public string getValue(string _id)
	{
		BSFormField[] _fields = GetComponentsInChildren<BSFormField>(true);
		for (int i = 0; i < _fields.Length; i++) {
			if (_fields[i].getId() == _id) {
				return _fields[i].getValue();
			}
		}
		return "";
	}
}
