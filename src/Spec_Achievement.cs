/*
 * Holds one achievement record: an ID, two type numbers, a title and three five-slot arrays, which
 * the constructor fills with zeros and empty strings through InitData.
 */
using UnityEngine;

public class Spec_Achievement
{
    public int nAchievementID;             
    public int nMainType;      
    public int nSubType;            
    public string strTitleText;
    public int[] nValue;
    public string[] strDesText;   
    public string[] strGoogleID;    

    public Spec_Achievement()
    {
        InitData();
    }

    public void InitData()
    {
        nAchievementID = 0;
        nMainType = 0;
        nSubType = 0;
        strTitleText = string.Empty;
        nValue = new int[5];
        strDesText = new string[5];
        strGoogleID = new string[5];
        // One loop fills all three arrays, so each must keep the same length of 5.
        for (int i = 0; i < 5; i++)
        {
            nValue[i] = 0;
            strDesText[i] = string.Empty;
            strGoogleID[i] = string.Empty;
        }
    }
}
