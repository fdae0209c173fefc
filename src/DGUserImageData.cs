/*
 * Holds one user's ID, name and image URL, downloads that image as a texture, and turns it into a
 * sprite collection and frame for display. The download works by polling: each call to
 * InitUserImageData starts a request if needed, checks whether it has finished, and once it
 * succeeds keeps the texture and builds the sprite data.
 */
using System;
using UnityEngine;


// ========================================================================================
/// <summary>
/// 유저 이미지 정보
/// </summary>
public class DGUserImageData
{
    #region Fields
    Int32 m_nGameUserUID = 0;
    String m_strUserName = String.Empty;
    String m_strImageURL = String.Empty;

    tk2dSpriteCollectionData m_xUserSpriteCollection = null;
    GLSpriteFrame m_xSpriteFrame = null;

    /// <summary>
    /// The request in flight or finished; its url is compared with m_strImageURL to decide whether
    /// a new download is needed.
    /// </summary>
    WWW m_wwwAvatarUrl = null;
    Texture2D m_textureUserImage = null;
    #endregion

    #region Constructors
    public DGUserImageData()
    {
        m_nGameUserUID = 0;
        m_strUserName = String.Empty;
        m_strImageURL = String.Empty;
        m_xUserSpriteCollection = null;
        m_wwwAvatarUrl = null;
        m_textureUserImage = null;
    }

    public DGUserImageData(Int32 nGameUserUID, String strUserName, String strImageURL)
    {
        m_nGameUserUID = nGameUserUID;
        m_strUserName = strUserName;
        m_strImageURL = strImageURL;
        m_xUserSpriteCollection = null;
        m_wwwAvatarUrl = null;
        m_textureUserImage = null;
    }
    #endregion

    #region Properties
    public Int32 nGameUserUID
    {
        get { return m_nGameUserUID; }
    }

    public String strUserName
    {
        get { return m_strUserName; }
    }

    public String strImageURL
    {
        get { return m_strImageURL; }
    }
    #endregion

    #region Funcies
    public Boolean IsLoadImage()
    {
        // True only after a download succeeded; a failed or pending one leaves the texture null.
        if (m_textureUserImage != null)
            return true;

        return false;
    }

    public void InitUserImageData()
    {
        if (false == String.IsNullOrEmpty(m_strImageURL))
        {
            // A new request starts when none exists or the URL differs, and the old texture is
            // dropped so it is not kept for the wrong URL.
            if (null == m_wwwAvatarUrl || m_wwwAvatarUrl.url != m_strImageURL)
            {
                m_wwwAvatarUrl = new WWW(m_strImageURL);
                m_textureUserImage = null;
            }

            // Already loaded for this URL, so there is nothing more to do.
            if (m_textureUserImage != null)
                return;

            if (m_wwwAvatarUrl.isDone == true)
            {
                // A failed download is dropped, so the next call asks again.
                if (false == String.IsNullOrEmpty(m_wwwAvatarUrl.error))
                {
                    m_wwwAvatarUrl = null;
                    return;
                }
                m_textureUserImage = m_wwwAvatarUrl.texture;
                // The sprite collection and its frame 0 are built only the first time a texture
                // arrives.
                if (null == m_xUserSpriteCollection)
                {
                    m_xUserSpriteCollection = DGUTIL.UserImageSpriteCollectionDataOther(m_textureUserImage);
                    m_xSpriteFrame = new GLSpriteFrame(m_xUserSpriteCollection, 0);
                }
            }
        }
    }

    public tk2dSpriteCollectionData GetSpriteCollection()
    {
        return m_xUserSpriteCollection;
    }

    public GLSpriteFrame GetSpriteFrame()
    {
        return m_xSpriteFrame;

    }
    #endregion
}
