using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup to upload the profile or banner picture of an entity: the picture file is read from the
/// path given with setValue and sent to images/&lt;entity&gt;/&lt;image&gt;_&lt;id&gt;.jpg, where
/// checkImgExists looks for it. The callback gets true once the upload succeeded.
/// </summary>
public class BSPopupUploadImage : ISPopupModule
{
    public const string PARAM_CALLBACK = "callback";
    public const string PARAM_ID       = "id";
    public const string PARAM_TYPE     = "type";
    public const string PARAM_ENTITY   = "entity";

    public Text m_title;
    public Text m_text;

    protected Action<bool> __callback;
    protected string __id = "";
    protected BSImg.S3Image __type = BSImg.S3Image.profile;
    protected BSImg.S3Entity __entity = BSImg.S3Entity.user;
    protected string __path = "";

    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as Action<bool> : null;
        __id = _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : "";
        if (_params.ContainsKey(PARAM_TYPE)) __type = (BSImg.S3Image)_params[PARAM_TYPE];
        if (_params.ContainsKey(PARAM_ENTITY)) __entity = (BSImg.S3Entity)_params[PARAM_ENTITY];
        __path = "";

        if (m_title != null) m_title.text = ISLocalization.Localize("popup_upload_image_title_" + __type.ToString(), "");
        if (m_text != null) m_text.text = ISLocalization.Localize("popup_upload_image_content", "");
    }

    /// <summary>
    /// The path of the picture file to upload.
    /// </summary>
    public void setValue(string _path)
    {
        __path = _path;
        if (m_text != null) m_text.text = _path;
    }

    /// <summary>
    /// Reads the file as a picture and uploads it; a missing or unreadable file keeps the popup
    /// open with an error text.
    /// </summary>
    public void onBtnOk()
    {
        Texture2D tex = null;
        byte[] bytes = ISUtils.FileToByteArray(__path);
        if (bytes != null)
        {
            tex = new Texture2D(2, 2);
            if (!tex.LoadImage(bytes)) tex = null;
        }
        if (tex == null)
        {
            if (m_text != null) m_text.text = ISLocalization.Localize("popup_upload_image_error_file", "");
            return;
        }

        string dstPath = "images/" + __entity.ToString() + "/" + __type.ToString() + "_" + __id + ".jpg";
        BSAppUI.GetInstance().startLoading();
        ISAWS.Instance.s3_uploadObject(BSAppConfig.GetAWSS3BucketVideoURL(), tex, dstPath, delegate(int _error) {
            BSAppUI.GetInstance().stopLoading();
            callCallback(_error == 0);
        }, true);
    }

    public override void onBtnClose()
    {
        callCallback(false);
    }

    protected void callCallback(bool _ok)
    {
        closePopup();
        ISEventProcessor.QueueEvent(__callback, _ok);
    }
}
