using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;


//! @cond Doxygen_Suppress
/// <summary>
/// Static utility class for string.
/// </summary>
public static class GLStringUtil
{
    /// <summary>
    /// Returns the null if the string is empty.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <returns>Null if the text is empty, otherwise 'sText'.</returns>
    public static string EmptyToNull(string sText)
    {
        // Only the empty string is mapped; whitespace strings are returned unchanged.
        return (sText == string.Empty) ? null : sText;
    }

    /// <summary>
    /// Returns empty string if null.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <returns>Empty string if null, otherwise 'sText'.</returns>
    public static string NullToEmpty(string sText)
    {
        return (sText == null) ? string.Empty : sText;
    }

    /// <summary>
    /// Parses bytes out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <returns>List of bytes.</returns>
    public static List<byte> ParseBytes(string sText, char cSeparator)
    {
        return ParseBytes(sText, cSeparator, null);
    }

    /// <summary>
    /// Parses bytes out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <returns>List of bytes.</returns>
    public static List<byte> ParseBytes(string sText, char cSeparator, NumberStyles eStyle)
    {
        return ParseBytes(sText, cSeparator, eStyle, null);
    }

    /// <summary>
    /// Parses bytes out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>List of bytes.</returns>
    public static List<byte> ParseBytes(string sText, char cSeparator, IFormatProvider provider)
    {
        return ParseBytes(sText, cSeparator, NumberStyles.Integer, provider);
    }

    /// <summary>
    /// Parses bytes out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>List of bytes.</returns>
    public static List<byte> ParseBytes(string sText, char cSeparator, NumberStyles eStyle, IFormatProvider provider)
    {
        if (sText == null)
        {
            throw new ArgumentNullException();
        }

        // Empty tokens are kept, so "1,,2" or a trailing separator makes byte.Parse throw a
        // FormatException; values over 255 throw an OverflowException.
        string[] tssInt = sText.Split(new char[] { cSeparator });
        List<byte> lbValue = new List<byte>();
        for (int i = 0; i < tssInt.Length; ++i)
        {
            // A null provider means the current culture's number format is used.
            lbValue.Add(byte.Parse(tssInt[i], eStyle, provider));
        }
        return lbValue;
    }

    /// <summary>
    /// Parses ints out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <returns>List of ints.</returns>
    public static List<int> ParseInts(string sText, char cSeparator)
    {
        // A null provider means the current culture is used.
        return ParseInts(sText, cSeparator, null);
    }

    /// <summary>
    /// Parses ints out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <returns>List of ints.</returns>
    public static List<int> ParseInts(string sText, char cSeparator, NumberStyles eStyle)
    {
        return ParseInts(sText, cSeparator, eStyle, null);
    }
    
    /// <summary>
    /// Parses ints out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>List of ints.</returns>
    public static List<int> ParseInts(string sText, char cSeparator, IFormatProvider provider)
    {
        return ParseInts(sText, cSeparator, NumberStyles.Integer, provider);
    }

    /// <summary>
    /// Parses ints out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>List of ints.</returns>
    public static List<int> ParseInts(string sText, char cSeparator, NumberStyles eStyle, IFormatProvider provider)
    {
        if (sText == null)
        {
            throw new ArgumentNullException();
        }

        // Empty segments are not removed, so an empty input string throws a FormatException rather
        // than returning an empty list.
        string[] tssInt = sText.Split(new char[] { cSeparator }); 
        List<int> liValue = new List<int>();
        for (int i = 0; i < tssInt.Length; ++i)
        {
            // Any bad or out-of-range token throws and nothing is returned; there is no partial
            // result.
            liValue.Add(int.Parse(tssInt[i], eStyle, provider));
        }
        return liValue;
    }

    /// <summary>
    /// Parses floats out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <returns>List of floats.</returns>
    public static List<float> ParseFloats(string sText, char cSeparator)
    {
        return ParseFloats(sText, cSeparator, null);
    }

    /// <summary>
    /// Parses floats out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <returns>List of floats.</returns>
    public static List<float> ParseFloats(string sText, char cSeparator, NumberStyles eStyle)
    {
        return ParseFloats(sText, cSeparator, eStyle, null);
    }
    
    /// <summary>
    /// Parses floats out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>List of floats.</returns>
    public static List<float> ParseFloats(string sText, char cSeparator, IFormatProvider provider)
    {
        // These flags match the float number style without currency symbols, allowing for example
        // "-1.5e3" and "1,000.5".
        return ParseFloats(sText, cSeparator, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, provider);
    }

    /// <summary>
    /// Parses floats out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>List of floats.</returns>
    public static List<float> ParseFloats(string sText, char cSeparator, NumberStyles eStyle, IFormatProvider provider)
    {
        if (sText == null)
        {
            throw new ArgumentNullException();
        }

        // Empty segments are not removed, so an empty string or a doubled separator throws a
        // FormatException.
        string[] tssValue = sText.Split(new char[] { cSeparator }); 
        List<float> lfValue = new List<float>();
        for (int i = 0; i < tssValue.Length; ++i)
        {
            // With a null provider the current culture decides the decimal separator, so "1.5" may
            // not parse in cultures that use a comma.
            lfValue.Add(float.Parse(tssValue[i], eStyle, provider));
        }
        return lfValue;
    }

    /// <summary>
    /// Parses the rect formatted as x,y,width,height out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <returns>Rect.</returns>
    public static Rect ParseRect(string sText, char cSeparator)
    {
        return ParseRect(sText, cSeparator, null);
    }

    /// <summary>
    /// Parses the rect formatted as x,y,width,height out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <returns>Rect.</returns>
    public static Rect ParseRect(string sText, char cSeparator, NumberStyles eStyle)
    {
        return ParseRect(sText, cSeparator, eStyle, null);
    }
        
    /// <summary>
    /// Parses the rect formatted as x,y,width,height out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>Rect.</returns>
    public static Rect ParseRect(string sText, char cSeparator, IFormatProvider provider)
    {
        // AllowThousands makes the separator choice matter: with ',' as the separator, a group
        // mark inside a number would split the value.
        return ParseRect(sText, cSeparator, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, provider);
    }
    
    /// <summary>
    /// Parses the rect formatted as x,y,width,height out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>Rect.</returns>
    public static Rect ParseRect(string sText, char cSeparator, NumberStyles eStyle, IFormatProvider provider)
    {
        if (sText == null)
        {
            throw new ArgumentNullException();
        }
        
        string[] tssValue = sText.Split(new char[] { cSeparator }); 
        // Exactly four fields are required; for example "10,20,30,40" gives x=10, y=20, width=30,
        // height=40.
        if (tssValue.Length != 4)
        {
            throw new GLInvalidDataException();
        }
        
        // Width and height are taken as given, so negative values are not rejected.
        Rect tValue = new Rect(0, 0, 0, 0);
        tValue.x = float.Parse(tssValue[0], eStyle, provider);
        tValue.y = float.Parse(tssValue[1], eStyle, provider);
        tValue.width = float.Parse(tssValue[2], eStyle, provider);
        tValue.height = float.Parse(tssValue[3], eStyle, provider);
        return tValue;
    }

    /// <summary>
    /// Parses the vector formatted as x,y out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <returns>Vector.</returns>
    public static Vector2 ParseVector2(string sText, char cSeparator)
    {
        return ParseVector2(sText, cSeparator, null);
    }

    /// <summary>
    /// Parses the vector formatted as x,y out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <returns>Vector.</returns>
    public static Vector2 ParseVector2(string sText, char cSeparator, NumberStyles eStyle)
    {
        return ParseVector2(sText, cSeparator, eStyle, null);
    }
    
    /// <summary>
    /// Parses the vector formatted as x,y out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>Vector.</returns>
    public static Vector2 ParseVector2(string sText, char cSeparator, IFormatProvider provider)
    {
        return ParseVector2(sText, cSeparator, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, provider);
    }
    
    /// <summary>
    /// Parses the vector formatted as x,y out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>Vector.</returns>
    public static Vector2 ParseVector2(string sText, char cSeparator, NumberStyles eStyle, IFormatProvider provider)
    {
        if (sText == null)
        {
            throw new ArgumentNullException();
        }
        
        string[] tssValue = sText.Split(new char[] { cSeparator }); 
        // Exactly two fields are required; any other count throws GLInvalidDataException.
        if (tssValue.Length != 2)
        {
            throw new GLInvalidDataException();
        }
        
        Vector2 tValue = Vector2.zero;
        tValue.x = float.Parse(tssValue[0], eStyle, provider);
        tValue.y = float.Parse(tssValue[1], eStyle, provider);
        return tValue;
    }
    
    /// <summary>
    /// Parses the vector formatted as x,y,z out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <returns>Vector.</returns>
    public static Vector3 ParseVector3(string sText, char cSeparator)
    {
        return ParseVector3(sText, cSeparator, null);
    }
    
    /// <summary>
    /// Parses the vector formatted as x,y,z out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <returns>Vector.</returns>
    public static Vector3 ParseVector3(string sText, char cSeparator, NumberStyles eStyle)
    {
        return ParseVector3(sText, cSeparator, eStyle, null);
    }
    
    /// <summary>
    /// Parses the vector formatted as x,y,z out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>Vector.</returns>
    public static Vector3 ParseVector3(string sText, char cSeparator, IFormatProvider provider)
    {
        return ParseVector3(sText, cSeparator, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, provider);
    }
    
    /// <summary>
    /// Parses the vector formatted as x,y,z out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>Vector.</returns>
    public static Vector3 ParseVector3(string sText, char cSeparator, NumberStyles eStyle, IFormatProvider provider)
    {
        if (sText == null)
        {
            throw new ArgumentNullException();
        }
        
        string[] tssValue = sText.Split(new char[] { cSeparator }); 
        // Exactly three fields are required; any other count throws GLInvalidDataException.
        if (tssValue.Length != 3)
        {
            throw new GLInvalidDataException();
        }
        
        Vector3 tValue = Vector3.zero;
        tValue.x = float.Parse(tssValue[0], eStyle, provider);
        tValue.y = float.Parse(tssValue[1], eStyle, provider);
        tValue.z = float.Parse(tssValue[2], eStyle, provider);
        return tValue;
    }
    
    /// <summary>
    /// Parses the vector formatted as x,y,z,w out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <returns>Vector.</returns>
    public static Vector4 ParseVector4(string sText, char cSeparator)
    {
        return ParseVector4(sText, cSeparator, null);
    }
    
    /// <summary>
    /// Parses the vector formatted as x,y,z,w out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <returns>Vector.</returns>
    public static Vector4 ParseVector4(string sText, char cSeparator, NumberStyles eStyle)
    {
        return ParseVector4(sText, cSeparator, eStyle, null);
    }
    
    /// <summary>
    /// Parses the vector formatted as x,y,z,w out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>Vector.</returns>
    public static Vector4 ParseVector4(string sText, char cSeparator, IFormatProvider provider)
    {
        return ParseVector4(sText, cSeparator, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, provider);
    }
    
    /// <summary>
    /// Parses the vector formatted as x,y,z,w out of string.
    /// </summary>
    /// <param name="sText">Text.</param>
    /// <param name="cSeparator">Separator character.</param>
    /// <param name="eStyle">Parsing number style.</param>
    /// <param name="provider">Format provider.</param>
    /// <returns>Vector.</returns>
    public static Vector4 ParseVector4(string sText, char cSeparator, NumberStyles eStyle, IFormatProvider provider)
    {
        if (sText == null)
        {
            throw new ArgumentNullException();
        }
        
        string[] tssValue = sText.Split(new char[] { cSeparator }); 
        // Exactly four fields are required, in x, y, z, w order.
        if (tssValue.Length != 4)
        {
            throw new GLInvalidDataException();
        }
        
        Vector4 tValue = Vector4.zero;
        tValue.x = float.Parse(tssValue[0], eStyle, provider);
        tValue.y = float.Parse(tssValue[1], eStyle, provider);
        tValue.z = float.Parse(tssValue[2], eStyle, provider);
        tValue.w = float.Parse(tssValue[3], eStyle, provider);
        return tValue;
    }
}
//! @endcond
