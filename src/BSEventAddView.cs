/*
 * Adds a date order check to the base form validation for events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BSEventAddView : BSAppScreenPageFormView
{
    public override bool validateForm()
    {
        bool ok = base.validateForm();

        //
        // Validations:
        // - checks that end date >= date start
        //
        Dictionary<string, string> values = getFormValues();
        DateTime dStart = ISString.ParseUtcDate(values["date_start"]);
        DateTime dEnd = ISString.ParseUtcDate(values["date_end"]);
        // Both dates are parsed whatever the form shows, but the error is raised only when the
        // form has an end date field.
        if (hasField("date_end") && dEnd < dStart)
        {
            // A base validation failure is kept, and this check can only turn the result to false.
            ok = false;
            setFieldError("date_end", "event_add_form_error_end_before_start");
        }

        return ok;
    }
}
