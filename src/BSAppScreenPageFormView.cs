using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Page view holding a form: one BSFormField per field descriptor that the form controller gives
/// for the edited object (optionally one page of fields), filled with the object's values, a
/// submit button and extra buttons. onFormSubmit validates (required fields, e-mail, integer and
/// date formats, plus the checks of the subclasses) and hands over to the controller's onSubmit.
/// In step-by-step mode the fields are asked one at a time and back returns to the previous one.
/// </summary>
public class BSAppScreenPageFormView : BSAppScreenPageView
{
	public const string ERROR_REQUIRED = "common_form_error_required";
	public const string ERROR_EMAIL = "common_form_error_email_bad";
	public const string ERROR_INT = "common_form_error_int";
	public const string ERROR_DATE = "common_form_error_date";
	public const string ERROR_INVALID = "common_form_error_invalid";

	/// <summary>
	/// Every field: those authored under the view (the scene's), then those built by initForObject.
	/// </summary>
	protected List<BSFormField> __fields = new List<BSFormField>();
	protected List<BSFormField> __authoredFields = new List<BSFormField>();
	protected Dictionary<string, BSDataFieldDescriptor> __descriptors = new Dictionary<string, BSDataFieldDescriptor>();
	protected bool __stepByStep = false;
	protected int __currentStep = 0;
	protected bool __formIsOver = false;

	protected GameObject __fieldsRoot;
	protected Text __submitLabel;
	protected Text __formError;
	protected List<GameObject> __buttons = new List<GameObject>();

	//--------------------------------------------------------------------------
	// Building
	//--------------------------------------------------------------------------

	/// <summary>
	/// Takes the fields authored under the view (forms that initForObject never builds).
	/// </summary>
	protected override void initView()
	{
		base.initView();
		BSFormField[] authored = GetComponentsInChildren<BSFormField>(true);
		for (int i = 0; i < authored.Length; i++)
		{
			if (!__fields.Contains(authored[i]))
			{
				__authoredFields.Add(authored[i]);
				__fields.Add(authored[i]);
			}
		}
	}

	/// <summary>
	/// Builds the form for _object. _btnLabel: submit label key (default "common_form_btn_submit");
	/// _stepByStep: one field at a time; _page: the page of fields; _moreData: flags for the
	/// descriptors.
	/// </summary>
	public void initForObject(BSObject _object, bool _isNew = false, string _btnLabel = "", bool _stepByStep = false, string _page = "", Dictionary<string, object> _moreData = null)
	{
		__stepByStep = _stepByStep;
		__currentStep = 0;
		__formIsOver = false;

		clearForm();

		List<BSDataFieldDescriptor> descriptors = null;
		Dictionary<string, string> values = null;
		BSAppScreenPageFormCtrl ctrl = __ctrl as BSAppScreenPageFormCtrl;
		if (ctrl != null)
		{
			descriptors = ctrl.getFieldsForObject(_object, _isNew, (_page != null) ? _page : "", _moreData);
			values = ctrl.getValuesForObject(_object);
		}
		if (descriptors == null)
		{
			descriptors = new List<BSDataFieldDescriptor>();
		}
		if (values == null)
		{
			values = new Dictionary<string, string>();
		}

		for (int i = 0; i < descriptors.Count; i++)
		{
			BSDataFieldDescriptor desc = descriptors[i];
			if (desc == null || ISString.IsEmpty(desc.id) || hasField(desc.id))
			{
				continue;
			}
			GameObject go = new GameObject("field_" + desc.id);
			BSFormField field = go.AddComponent<BSFormField>();
			go.transform.SetParent(getFieldsRoot().transform, false);
			field.init(desc);
			// An empty value keeps the descriptor's default.
			if (values.ContainsKey(desc.id) && !ISString.IsEmpty(values[desc.id]))
			{
				field.setValue(values[desc.id]);
			}
			__fields.Add(field);
			__descriptors.Add(desc.id, desc);
		}

		getSubmitLabel().text = ISLocalization.Localize(ISString.IsEmpty(_btnLabel) ? "common_form_btn_submit" : _btnLabel);
		showStep();
	}

	public void initForObject(BSObject _object, bool _isNew, Dictionary<string, object> _moreData)
	{
		initForObject(_object, _isNew, "", false, "", _moreData);
	}

	public void initForObject(BSObject _object, string _page, bool _stepByStep)
	{
		initForObject(_object, false, "", _stepByStep, _page, null);
	}

	protected void clearForm()
	{
		for (int i = 0; i < __fields.Count; i++)
		{
			if (__fields[i] != null && !__authoredFields.Contains(__fields[i]))
			{
				Destroy(__fields[i].gameObject);
			}
		}
		__fields = new List<BSFormField>(__authoredFields);
		__descriptors.Clear();
		for (int i = 0; i < __buttons.Count; i++)
		{
			if (__buttons[i] != null)
			{
				Destroy(__buttons[i]);
			}
		}
		__buttons.Clear();
		getFormError().text = "";
	}

	protected GameObject getFieldsRoot()
	{
		if (__fieldsRoot == null)
		{
			__fieldsRoot = new GameObject("form_fields");
			__fieldsRoot.transform.SetParent(transform, false);
		}
		return __fieldsRoot;
	}

	protected Text getSubmitLabel()
	{
		if (__submitLabel == null)
		{
			__submitLabel = createText("form_submit");
		}
		return __submitLabel;
	}

	protected Text getFormError()
	{
		if (__formError == null)
		{
			__formError = createText("form_error");
		}
		return __formError;
	}

	protected Text createText(string _name)
	{
		GameObject go = new GameObject(_name);
		Text txt = go.AddComponent<Text>();
		go.transform.SetParent(transform, false);
		txt.text = "";
		return txt;
	}

	/// <summary>
	/// Adds a button under the form (label key) calling _callback; see clickButton.
	/// </summary>
	public void addButton(string _labelKey, Action _callback)
	{
		Text txt = createText("form_button_" + _labelKey);
		txt.text = ISLocalization.Localize(_labelKey);
		txt.gameObject.AddComponent<Button>().onClick.AddListener(delegate () { if (_callback != null) _callback(); });
		__buttons.Add(txt.gameObject);
	}

	/// <summary>
	/// A click on the button added with that label key.
	/// </summary>
	public void clickButton(string _labelKey)
	{
		for (int i = 0; i < __buttons.Count; i++)
		{
			if (__buttons[i] != null && __buttons[i].name == "form_button_" + _labelKey)
			{
				__buttons[i].GetComponent<Button>().onClick.Invoke();
				return;
			}
		}
		Debug.LogWarning("[UI] No form button " + _labelKey);
	}

	//--------------------------------------------------------------------------
	// Values
	//--------------------------------------------------------------------------

	protected BSFormField getField(string _id)
	{
		for (int i = 0; i < __fields.Count; i++)
		{
			if (__fields[i] != null && __fields[i].getId() == _id)
			{
				return __fields[i];
			}
		}
		return null;
	}

	public bool hasField(string _id)
	{
		return getField(_id) != null;
	}

	/// <summary>
	/// The value of each field, by field id.
	/// </summary>
	public Dictionary<string, string> getFormValues()
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		for (int i = 0; i < __fields.Count; i++)
		{
			if (__fields[i] != null)
			{
				values[__fields[i].getId()] = __fields[i].getValue();
			}
		}
		return values;
	}

	/// <summary>
	/// The field's value; "" when there is no such field.
	/// </summary>
	public string getFormValue(string _id)
	{
		BSFormField field = getField(_id);
		if (field == null)
		{
			return "";
		}
		return field.getValue();
	}

	/// <summary>
	/// Types a value into a field.
	/// </summary>
	public override void setFormValue(string _id, string _value)
	{
		BSFormField field = getField(_id);
		if (field == null)
		{
			Debug.LogWarning("[UI] No form field " + _id);
			return;
		}
		field.setValue(_value);
	}

	/// <summary>
	/// Shows an error (localization key) on a field, or under the form when there is no such field.
	/// </summary>
	public void setFieldError(string _id, string _locKey)
	{
		BSFormField field = getField(_id);
		if (field != null)
		{
			field.setError(_locKey);
		}
		else
		{
			getFormError().text = ISLocalization.Localize(_locKey);
		}
	}

	//--------------------------------------------------------------------------
	// Validation and submit
	//--------------------------------------------------------------------------

	/// <summary>
	/// Clears the errors, then checks every field: required fields filled, formats (e-mail,
	/// integer, date …). Subclasses add their cross-field checks.
	/// </summary>
	public virtual bool validateForm()
	{
		getFormError().text = "";
		bool ok = true;
		for (int i = 0; i < __fields.Count; i++)
		{
			if (__fields[i] != null && !validateField(__fields[i]))
			{
				ok = false;
			}
		}
		return ok;
	}

	/// <summary>
	/// Clears the field's error, then checks it (BSFormField.isValid); the error names what is
	/// wrong: a required field left empty, or the format of its kind.
	/// </summary>
	protected bool validateField(BSFormField _field)
	{
		_field.setError("");
		if (_field.isValid())
		{
			return true;
		}
		if (ISString.IsEmpty(_field.getValue().Trim()))
		{
			_field.setError(ERROR_REQUIRED);
			return false;
		}
		BSDataFieldDescriptor desc = null;
		__descriptors.TryGetValue(_field.getId(), out desc);
		_field.setError(getFormatError(desc));
		return false;
	}

	protected string getFormatError(BSDataFieldDescriptor _desc)
	{
		if (_desc == null)
		{
			return ERROR_INVALID;
		}
		if (_desc.contentType == InputField.ContentType.EmailAddress)
		{
			return ERROR_EMAIL;
		}
		if (_desc.kind == BSDataFieldDescriptor.Kind.date || _desc.type == BSFormField.Type.Date)
		{
			return ERROR_DATE;
		}
		if (_desc.contentType == InputField.ContentType.IntegerNumber || _desc.type == BSFormField.Type.Int)
		{
			return ERROR_INT;
		}
		return ERROR_INVALID;
	}

	/// <summary>
	/// The submit button: in step-by-step mode a valid field moves to the next one; on the last
	/// (or whole) form a valid form goes to the controller's onSubmit.
	/// </summary>
	public void onFormSubmit()
	{
		if (__formIsOver)
		{
			return;
		}
		if (__stepByStep && __currentStep < __fields.Count - 1)
		{
			if (validateField(__fields[__currentStep]))
			{
				__currentStep++;
				showStep();
			}
			return;
		}
		if (!validateForm())
		{
			return;
		}
		BSAppScreenPageFormCtrl ctrl = __ctrl as BSAppScreenPageFormCtrl;
		if (ctrl != null)
		{
			ctrl.onSubmit();
		}
	}

	/// <summary>
	/// Shows all the fields, or only the current one in step-by-step mode.
	/// </summary>
	protected void showStep()
	{
		for (int i = 0; i < __fields.Count; i++)
		{
			if (__fields[i] != null)
			{
				__fields[i].gameObject.SetActive(!__stepByStep || i == __currentStep);
			}
		}
	}

	public bool canGoToPreviousField()
	{
		return __stepByStep && !__formIsOver && __currentStep > 0;
	}

	public void inputPreviousField()
	{
		if (canGoToPreviousField())
		{
			__currentStep--;
			showStep();
		}
	}

	/// <summary>
	/// Set once the form is done (the screen is being left): no more submit or step back.
	/// </summary>
	public void setFormIsOver(bool _over)
	{
		__formIsOver = _over;
	}
}
