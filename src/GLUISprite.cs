using UnityEngine;
using System;


//! @cond Doxygen_Suppress
/// <summary>
/// GLUI node that displays a sprite.
/// </summary>
public class GLUISprite : GLUINode
{
    /// <summary>
    /// The sprite renderer.
    /// </summary>
    protected GLSprite m_sprite;
    
    /// <summary>
    /// The sprite frame.
    /// </summary>
    protected GLSpriteFrame m_spriteFrame;
    
    /// <summary>
    /// The sprite color.
    /// </summary>
    protected Color m_tColor = Color.white;

    /// <summary>
    /// The sprite color validation flag.
    /// </summary>
    protected bool m_bInvalidSpriteColor;
    
    /// <summary>
    /// The sprite horizontal flip flag.
    /// </summary>
    protected bool m_bFlipX;

    /// <summary>
    /// The sprite horizontal flip validation flag.
    /// </summary>
    protected bool m_bInvalidSpriteFlipX;
    
    /// <summary>
    /// The sprite vertical flip flag.
    /// </summary>
    protected bool m_bFlipY;

    /// <summary>
    /// The sprite vertical flip validation flag.
    /// </summary>
    protected bool m_bInvalidSpriteFlipY;

    /// <summary>
    /// The clip material.
    /// </summary>
    protected Material m_clipMaterial;

    /// <summary>
    /// The material validation flag.
    /// </summary>
    protected bool m_bInvalidMaterial;

    /// <summary>
    /// The material properties validation flag.
    /// </summary>
    protected bool m_bInvalidMaterialProperties;

    /// <summary>
    /// Constructor.
    /// </summary>
    public GLUISprite()
    {   
    }

    /// <summary>
    /// Gets or sets the color.
    /// </summary>
    public virtual Color color
    {
        get
        {
            return m_tColor;
        }
        set
        {
            if (m_tColor == value)
            {
                return;
            }

            m_tColor = value;
            InvalidateSpriteColor();   
        }
    }

    /// <summary>
    /// Gets or sets the flag whether the sprite is flipped horizontally or not.
    /// </summary>
    public virtual bool flipX
    {
        get
        {
            return m_bFlipX;
        }
        set
        {
            if (m_bFlipX == value)
            {
                return;
            }            
            
            m_bFlipX = value;
            InvalidateSpriteFlipX();
        }
    }

    /// <summary>
    /// Gets or sets the flag whether the sprite is flipped vertically or not.
    /// </summary>
    public virtual bool flipY
    {
        get
        {
            return m_bFlipY;
        }
        set
        {
            if (m_bFlipY == value)
            {
                return;
            }

            m_bFlipY = value;
            InvalidateSpriteFlipY();
        }
    }

    /// <summary>
    /// Gets the flag whether the instance is valid or not.
    /// </summary>
    public virtual bool isValid
    {
        get
        {
            return (m_spriteFrame != null);
        }
    }

    /// <summary>
    /// Gets or sets the sprite frame.
    /// </summary>
    public virtual GLSpriteFrame spriteFrame
    {
        get
        {
            return m_spriteFrame;
        }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            if (m_spriteFrame == value)
            {
                return;
            }

            GLSpriteFrame tPrevious = m_spriteFrame;
            m_spriteFrame = value;

            if (m_spriteFrame.IsEqual(tPrevious))
            {
                // Nothing changed actually.
                return;
            }

            // Unlike the sliced version, the node's content size follows the sprite's natural
            // bounds, so it is refreshed right after SetSprite.
            m_sprite.SetSprite(m_spriteFrame.spriteCollectionData, m_spriteFrame.spriteId);
            UpdateContentSize();
            
            InvalidateSpriteColor();
            InvalidateSpriteFlipX();
            InvalidateSpriteFlipY();
            // The new mesh bounds change transformOffset.
            InvalidateTransform();
        }
    }

    /// <summary>
    /// Gets the transform offset.
    /// </summary>
    protected override Vector2 transformOffset
    {
        get
        {
            if (isValid)
            {
                // Anchor is left-bottom of the mesh, so we offset with the left-bottom.
                return -GetComponent<MeshFilter>().sharedMesh.bounds.min;
            }
            else
            {
                return Vector2.zero;
            }
        }
    }

    /// <summary>
    /// Invalidates the material.
    /// </summary>
    protected virtual void InvalidateMaterial()
    {
        m_bInvalidMaterial = true;
    }

    /// <summary>
    /// Invalidates the material properties.
    /// </summary>
    protected virtual void InvalidateMaterialProperties()
    {
        m_bInvalidMaterialProperties = true;
    }

    /// <summary>
    /// Invalidates the sprite's color.
    /// </summary>
    protected virtual void InvalidateSpriteColor()
    {
        m_bInvalidSpriteColor = true;
    }

    /// <summary>
    /// Invalidates the sprite's horizontal flip.
    /// </summary>
    protected virtual void InvalidateSpriteFlipX()
    {
        m_bInvalidSpriteFlipX = true;
    }

    /// <summary>
    /// Invalidates the sprite's vertical flip.
    /// </summary>
    protected virtual void InvalidateSpriteFlipY()
    {
        m_bInvalidSpriteFlipY = true;
    }

    /// <summary>
    /// Called when the instance is awaken (initialized) by Unity.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        // m_sprite is created here; spriteFrame cannot be assigned before Awake has run.
        m_sprite = gameObject.AddComponent<GLSprite>();
        m_sprite.MaterialInvalidated += OnSprite_MaterialInvalidated;

        // Set the initial color.
        m_tColor = m_sprite.color;
    }
    
    /// <summary>
    /// Called when the instance is destroyed by Unity.
    /// </summary>
    protected override void OnDestroyed()
    {
        GLUtil.SafeDestroy(ref m_clipMaterial);
        
        base.OnDestroyed();
    }

    /// <summary>
    /// Called when the final clipping state is changed.
    /// </summary>
    protected override void OnFinalClippedChanged()
    {
        InvalidateMaterial();
        InvalidateMaterialProperties();
    }
    
    /// <summary>
    /// Called when the final clipping rect is changed.
    /// </summary>
    protected override void OnFinalClipRectChanged()
    {
        InvalidateMaterialProperties();
    }

    /// <summary>
    /// Called when LateUpdate.
    /// </summary>
    protected override void OnLateUpdate()
    {
        base.OnLateUpdate();

        // Flips first since they may invalidate the transform; material properties depend on the
        // material chosen just before them.
        ValidateSpriteFlipX();
        ValidateSpriteFlipY();
        ValidateSpriteColor();
        ValidateMaterial();
        ValidateMaterialProperties();
    }
    
    /// <summary>
    /// Called when the final transform color is changed.
    /// </summary>
    protected override void OnNodeFinalColorChanged()
    {   
        InvalidateSpriteColor();
    }
    
    /// <summary>
    /// Called when the sprite emits 'MaterialInvalidated' event.
    /// </summary>
    /// <param name="sender">The source.</param>
    /// <param name="e">The event args.</param>
    protected virtual void OnSprite_MaterialInvalidated(object sender, EventArgs e)
    {
        InvalidateMaterial();
        InvalidateMaterialProperties();
    }
    
    /// <summary>
    /// Sets the sprite frame.
    /// </summary>
    /// <param name="scd">Sprite collection data.</param>
    /// <param name="sSpriteName">Sprite name.</param>
	public virtual void SetSpriteFrame(tk2dSpriteCollectionData scd, string sSpriteName)
	{
        spriteFrame = new GLSpriteFrame(scd, sSpriteName);
	}

    /// <summary>
    /// Sets the sprite frame by index.
    /// </summary>
    /// <param name="scd">Sprite collection data.</param>
    /// <param name="nSpriteId">Sprite index.</param>
    public virtual void SetSpriteFrame(tk2dSpriteCollectionData scd, int nSpriteId)
    {
        spriteFrame = new GLSpriteFrame(scd, nSpriteId);
    }
    
    /// <summary>
    /// Updates the content size.
    /// </summary>
    protected virtual void UpdateContentSize()
    {
        // GetBounds is three-dimensional; contentSize receives its size, or zero when no frame is
        // set.
        contentSize = isValid ? m_sprite.GetBounds().size : Vector3.zero;
    }

    /// <summary>
    /// Updates the material.
    /// </summary>
    protected virtual void UpdateMaterial()
    {
        if (isValid == false)
        {
            return;
        }

        Material materialBase = m_spriteFrame.material;
        Material materialNew = null;

        if (m_bFinalClipped)
        {
            // Lazy instantiation.
            if (m_clipMaterial == null)
            {
                // Requires the hard-clip shader to be included in the build; otherwise this throws
                // when clipping is first needed.
                Shader shader = Shader.Find(GLShaderUtil.kShader_GL_UnlitTransparentColorHardClip);
                if (shader == null)
                {
                    throw new InvalidOperationException();
                }
                
                m_clipMaterial = new Material(shader);
            }
            
            // Copied every time so the clip material follows the current frame's texture.
            m_clipMaterial.CopyPropertiesFromMaterial(materialBase);
            materialNew = m_clipMaterial;
        }
        else
        {
            GLUtil.SafeDestroy(ref m_clipMaterial);
            materialNew = materialBase;
        }
        
        // Renderer.material makes an instance copy, so it is only assigned when the material
        // differs.
        if (GetComponent<Renderer>().sharedMaterial != materialNew)
        {
            GetComponent<Renderer>().material = materialNew;
        }
    }
    
    /// <summary>
    /// Updates the material properties.
    /// </summary>
    protected virtual void UpdateMaterialProperties()
    {
        if (m_clipMaterial != null)
        {
            Vector4 tMainTexST = GLUtil.MakeMainTexSTForClip(finalClipRect);
            m_clipMaterial.mainTextureScale = new Vector2(tMainTexST.x, tMainTexST.y);
            m_clipMaterial.mainTextureOffset = new Vector2(tMainTexST.z, tMainTexST.w);
        }
    }

    /// <summary>
    /// Updates the sprite's color.
    /// </summary>
    protected virtual void UpdateSpriteColor()
    {
        if (isValid == false)
        {
            return;
        }

        m_sprite.color = m_tColor * nodeFinalColor;
    }

    /// <summary>
    /// Updates the sprite's horizontal flip.
    /// </summary>
    protected virtual void UpdateSpriteFlipX()
    {
        if (isValid == false)
        {
            return;
        }
        
        // Only an actual change invalidates the transform, because flipping changes the mesh
        // bounds used by transformOffset.
        if (m_sprite.FlipX == m_bFlipX)
        {
            return;
        }
        
        m_sprite.FlipX = m_bFlipX;
        InvalidateTransform();
    }

    /// <summary>
    /// Updates the sprite's vertical flip.
    /// </summary>
    protected virtual void UpdateSpriteFlipY()
    {
        if (isValid == false)
        {
            return;
        }

        if (m_sprite.FlipY == m_bFlipY)
        {
            return;
        }

        m_sprite.FlipY = m_bFlipY;
        InvalidateTransform();
    }

    /// <summary>
    /// Validates the material.
    /// </summary>
    protected virtual void ValidateMaterial()
    {
        if (m_bInvalidMaterial == false)
        {
            return;
        }
        
        UpdateMaterial();
        m_bInvalidMaterial = false;
    }

    /// <summary>
    /// Validates the material properties.
    /// </summary>
    protected virtual void ValidateMaterialProperties()
    {
        if (m_bInvalidMaterialProperties == false)
        {
            return;
        }

        UpdateMaterialProperties();
        m_bInvalidMaterialProperties = false;
    }
    
    /// <summary>
    /// Validates the sprite's color.
    /// </summary>
    protected virtual void ValidateSpriteColor()
    {
        if (m_bInvalidSpriteColor == false)
        {
            return;
        }
        else
        {
            UpdateSpriteColor();
            m_bInvalidSpriteColor = false;
        }
    }
    
    /// <summary>
    /// Validates the sprite's horizontal flip.
    /// </summary>
    protected virtual void ValidateSpriteFlipX()
    {
        if (m_bInvalidSpriteFlipX == false)
        {
            return;
        }
        
        UpdateSpriteFlipX();
        m_bInvalidSpriteFlipX = false;
    }
    
    /// <summary>
    /// Validates the sprite's vertical flip.
    /// </summary>
    protected virtual void ValidateSpriteFlipY()
    {
        if (m_bInvalidSpriteFlipY == false)
        {
            return;
        }
        
        UpdateSpriteFlipY();
        m_bInvalidSpriteFlipY = false;
    }

    /// <summary>
    /// Creates the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    public static GLUISprite Create()
    {
        return GLUtil.CreateComponent<GLUISprite>();
    }
    
    /// <summary>
    /// Creates the instance.
    /// </summary>
    /// <param name="spriteFrame">The sprite frame.</param>
    /// <returns>The instance.</returns>
    public static GLUISprite Create(GLSpriteFrame spriteFrame)
    {
        GLUISprite tSprite = GLUtil.CreateComponent<GLUISprite>();
        tSprite.spriteFrame = spriteFrame;
        return tSprite;
    }

    /// <summary>
    /// Creates the instance.
    /// </summary>
    /// <param name="scd">Sprite collection data.</param>
    /// <param name="sSpriteName">Sprite name.</param>
    /// <returns>The instance.</returns>
    public static GLUISprite Create(tk2dSpriteCollectionData scd, string sSpriteName)
    {
        return Create(new GLSpriteFrame(scd, sSpriteName));
    }
}
//! @endcond
