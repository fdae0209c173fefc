/*
 * Keeps one image-data entry per game user ID and drives the downloads. Entries are added once and
 * start loading immediately, and Update keeps polling every entry whose texture has not arrived
 * yet.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 유저 정보
/// </summary>
public class DGUserImageDataManager : Singleton<DGUserImageDataManager>
{
    #region Fields
    SortedList<Int32, DGUserImageData> m_listUserImage = new SortedList<int, DGUserImageData>();
    #endregion

    #region Constructors
    public DGUserImageDataManager()
    {
    }
    #endregion

    #region Funcies Mono
    void Update()
    {
        // Entries that failed or are still pending are restarted or advanced on each Update;
        // loaded ones are skipped.
        foreach (DGUserImageData dgData in m_listUserImage.Values)
        {
            if (false == dgData.IsLoadImage())
            {
                dgData.InitUserImageData();
            }
        }
    }

    #endregion

    #region Funcies

    /// <summary>
    /// 유저 정보 추가하기
    /// </summary>
    public void AddUserImageData(Int32 nGameUserUID, String strUserName, String strImageURL)
    {
        // A user ID already present is left unchanged, so a later name or URL for it is ignored.
        if (GetUserImageData(nGameUserUID) == null)
        {
            DGUserImageData dgData = new DGUserImageData(nGameUserUID, strUserName, strImageURL);
            if (dgData != null)
            {
                dgData.InitUserImageData();
            }
            m_listUserImage.Add(nGameUserUID, dgData);
        }
    }

    /// <summary>
    /// GameUserUID 이용해서 유저 데이터 찾기
    /// </summary>
    public DGUserImageData GetUserImageData(Int32 nGameUserUID)
    {
        DGUserImageData dgData = new DGUserImageData();
        // TryGetValue sets the result to null when the ID is missing, so callers get null for
        // unknown users.
        m_listUserImage.TryGetValue(nGameUserUID, out dgData);
        if (dgData != null)
        {
            return dgData;
        }
        return null;
    }
    #endregion

}
