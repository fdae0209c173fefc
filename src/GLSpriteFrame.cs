/*
 * Identifies one sprite by a collection and a numeric id, with the id checked at construction
 * against the definitions of the collection's inst. Both the collection passed in and its inst are
 * kept. Material, size, definition and name are read from inst, while spriteCollectionData and
 * IsEqual use the collection as given.
 */
using System;
using UnityEngine;

/*
 * Wrapped classes : 
 * - : tk2dSpriteCollectionData
 * - : tk2dSpriteDefinition
 */
public class GLSpriteFrame {

    #region Fields

    protected tk2dSpriteCollectionData m_scd;
    protected tk2dSpriteCollectionData m_scdInst;
    /// <summary>
    /// An index into m_scdInst.spriteDefinitions; both constructors ensure it is in range when the
    /// object is made.
    /// </summary>
    protected int m_nSpriteId = -1;

    #endregion

    #region Constructors

    public GLSpriteFrame(tk2dSpriteCollectionData scd, int nSpriteId) {
        if (scd == null) {
            throw new ArgumentNullException();
        }
        // The id is checked against inst's definitions, the same array that the properties index
        // later.
        tk2dSpriteCollectionData scdInst = scd.inst;
        if (nSpriteId < 0 || nSpriteId >= scdInst.spriteDefinitions.Length) {
            throw new ArgumentOutOfRangeException();
        }
        m_scd = scd;
        m_scdInst = scdInst;
        m_nSpriteId = nSpriteId;
    }

    public GLSpriteFrame(tk2dSpriteCollectionData scd, string sSpriteName) {
        if (scd == null) {
            throw new ArgumentNullException();
        }
        tk2dSpriteCollectionData scdInst = scd.inst;
        // The lookup uses -1 as its not-found result, which is reported here as ArgumentException.
        int nSpriteId = scdInst.GetSpriteIdByName(sSpriteName, -1);
        if (nSpriteId == -1) {
            throw new ArgumentException();
        }
        m_scd = scd;
        m_scdInst = scdInst;
        m_nSpriteId = nSpriteId;
    }

    #endregion

    #region Properties

    public virtual Material material {
        get {
            return m_scdInst.spriteDefinitions[m_nSpriteId].materialInst;
        }
    }

    /// <summary>
    /// Takes the second boundsData entry and casts it to Vector2, which drops its third component.
    /// </summary>
    public virtual Vector2 size {
        get {
            return (Vector2)spriteDefinition.boundsData[1];
        }
    }

    public virtual tk2dSpriteCollectionData spriteCollectionData {
        get {
            return m_scd;
        }
    }

    public virtual tk2dSpriteDefinition spriteDefinition {
        get {
            return m_scdInst.spriteDefinitions[m_nSpriteId];
        }
    }

    public virtual int spriteId {
        get {
            return m_nSpriteId;
        }
    }

    public virtual string spriteName {
        get {
            return spriteDefinition.name;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Compares the collection as passed in, not inst, together with the id. A frame built by name
    /// and one built by id are equal when they resolve to the same sprite in the same collection.
    /// </summary>
    public virtual bool IsEqual(GLSpriteFrame other) {
        if (other == null) {
            return false;
        }
        return m_scd == other.spriteCollectionData && m_nSpriteId == other.spriteId;
    }

    #endregion
}
