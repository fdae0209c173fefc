using UnityEngine;
using System;


//! @cond Doxygen_Suppress
/// <summary>
/// GLUI node that displays a sprite. This is a sliced sprite version.
/// </summary>
public class GLUISlicedSprite : GLUINode
{
    /// <summary>
    /// The sprite renderer.
    /// </summary>
    protected GLSlicedSprite m_sprite;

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
    /// The edge of the sprite where it becomes sliceable.
    /// </summary>
    protected GLRectEdge m_tBorder = GLRectEdge.zero;

    /// <summary>
    /// The sprite dimensions validation flag.
    /// </summary>
    protected bool m_bInvalidSpriteDimensions;

    /// <summary>
    /// The sprite border validation flag.
    /// </summary>
    protected bool m_bInvalidSpriteBorder;

    /// <summary>
    /// Constructor.
    /// </summary>
    public GLUISlicedSprite()
    {   
    }

    /// <summary>
    /// Gets or sets the edge of the sprite where it becomes sliceable.
    /// </summary>
    public virtual GLRectEdge border
    {
        get
        {
            return m_tBorder;
        }
        set
        {
            // Each edge is clamped to 0..1 before the comparison, so an out-of-range value that
            // clamps to the current border does not invalidate anything.
            value.left = Mathf.Clamp01(value.left);
            value.top = Mathf.Clamp01(value.top);
            value.right = Mathf.Clamp01(value.right);
            value.bottom = Mathf.Clamp01(value.bottom);

            // Comparing after clamping means setting 1.5 when the edge is already 1 is treated as
            // no change.
            if (m_tBorder == value)
            {
                return;
            }

            m_tBorder = value;
            InvalidateSpriteBorder();
        }
    }

    /// <summary>
    /// Gets or sets the bottom edge of the sprite where it becomes sliceable.
    /// </summary>
    public virtual float borderBottom
    {
        get
        {
            return m_tBorder.bottom;
        }
        set
        {
            // Clamped before the equality check, so values outside 0..1 that clamp to the stored
            // edge are ignored.
            value = Mathf.Clamp01(value);

            if (m_tBorder.bottom == value)
            {
                return;
            }

            m_tBorder.bottom = value;
            InvalidateSpriteBorder();
        }
    }

    /// <summary>
    /// Gets or sets the left edge of the sprite where it becomes sliceable.
    /// </summary>
    public virtual float borderLeft
    {
        get
        {
            return m_tBorder.left;
        }
        set
        {
            value = Mathf.Clamp01(value);

            if (m_tBorder.left == value)
            {
                return;
            }

            m_tBorder.left = value;
            InvalidateSpriteBorder();
        }
    }

    /// <summary>
    /// Gets or sets the right edge of the sprite where it becomes sliceable.
    /// </summary>
    public virtual float borderRight
    {
        get
        {
            return m_tBorder.right;
        }
        set
        {
            value = Mathf.Clamp01(value);

            if (m_tBorder.right == value)
            {
                return;
            }

            m_tBorder.right = value;
            InvalidateSpriteBorder();
        }
    }

    /// <summary>
    /// Gets or sets the top edge of the sprite where it becomes sliceable.
    /// </summary>
    public virtual float borderTop
    {
        get
        {
            return m_tBorder.top;
        }
        set
        {
            value = Mathf.Clamp01(value);

            if (m_tBorder.top == value)
            {
                return;
            }

            m_tBorder.top = value;
            InvalidateSpriteBorder();
        }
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
                // A null frame is rejected; isValid only turns false before the first frame is
                // assigned, never by clearing it here.
                throw new ArgumentNullException();
            }
            
            if (m_spriteFrame == value)
            {
                return;
            }

            // The previous frame is kept so a different instance describing the same sprite can
            // skip the SetSprite call and the invalidations below.
            GLSpriteFrame tPrevious = m_spriteFrame;
            m_spriteFrame = value;
            
            // The new instance is stored even when it matches, so later reads return the object
            // the caller passed in.
            if (m_spriteFrame.IsEqual(tPrevious))
            {
                // Nothing changed actually.
                return;
            }
            
            // A new sprite can change mesh, colour and flip state on the renderer, so every
            // sprite-side property is marked dirty and reapplied in the next LateUpdate.
            m_sprite.SetSprite(m_spriteFrame.spriteCollectionData, m_spriteFrame.spriteId);
            InvalidateSpriteColor();
            InvalidateSpriteFlipX();
            InvalidateSpriteFlipY();
            InvalidateSpriteDimensions();
            InvalidateSpriteBorder();
        }
    }

    /// <summary>
    /// Gets the transform offset.
    /// </summary>
    protected override Vector2 transformOffset
    {
        get
        {
            // The offset reads the current mesh bounds, so it depends on SetSprite and flips
            // having already rebuilt the mesh.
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
    /// Invalidates the sprite's border.
    /// </summary>
    protected virtual void InvalidateSpriteBorder()
    {
        m_bInvalidSpriteBorder = true;
    }
    
    /// <summary>
    /// Invalidates the sprite's color.
    /// </summary>
    protected virtual void InvalidateSpriteColor()
    {
        m_bInvalidSpriteColor = true;
    }
    
    /// <summary>
    /// Invalidates the sprite's dimensions.
    /// </summary>
    protected virtual void InvalidateSpriteDimensions()
    {
        m_bInvalidSpriteDimensions = true;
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
        
        // The renderer component is added here, so m_sprite exists only after OnAwake; setting
        // spriteFrame before that would fail on m_sprite.
        m_sprite = gameObject.AddComponent<GLSlicedSprite>();
        m_sprite.MaterialInvalidated += OnSprite_MaterialInvalidated;
        // Borders start at zero on the renderer; the node's own border is only pushed across once
        // a frame is set and the border is validated.
        m_sprite.borderLeft = m_sprite.borderRight = m_sprite.borderTop = m_sprite.borderBottom = 0;

        // Set the initial color.
        m_tColor = m_sprite.color;
    }

    /// <summary>
    /// Called when the content is resized.
    /// </summary>
    protected override void OnContentResize()
    {
        base.OnContentResize();
        
        InvalidateSpriteDimensions();
    }

    /// <summary>
    /// Called when the instance is destroyed by Unity.
    /// </summary>
    protected override void OnDestroyed()
    {
        // The clip material is created per instance by UpdateMaterial, so it is owned and
        // destroyed here.
        GLUtil.SafeDestroy(ref m_clipMaterial);
        
        base.OnDestroyed();
    }

    /// <summary>
    /// Called when the final clipping state is changed.
    /// </summary>
    protected override void OnFinalClippedChanged()
    {
        // Switching clipping on or off swaps between the shared material and the clip material, so
        // both the material and its clip properties must be redone.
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
        
        // Flips run first because they may invalidate the transform; dimensions run after border
        // so the resized mesh uses the new border; material properties run last because they need
        // the material chosen by ValidateMaterial.
        ValidateSpriteFlipX();
        ValidateSpriteFlipY();
        ValidateSpriteColor();
        ValidateSpriteBorder();
        ValidateSpriteDimensions();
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
                // The hard-clip shader must be included in the build; if Shader.Find cannot locate
                // it, clipping cannot work and this throws.
                Shader shader = Shader.Find(GLShaderUtil.kShader_GL_UnlitTransparentColorHardClip);
                if (shader == null)
                {
                    throw new InvalidOperationException();
                }
                
                m_clipMaterial = new Material(shader);
            }
            
            // Properties are copied each time so the clip material follows the sprite's atlas
            // texture, including after a frame change.
            m_clipMaterial.CopyPropertiesFromMaterial(materialBase);
            materialNew = m_clipMaterial;
        }
        else
        {
            // When clipping ends, the clip material is destroyed and the renderer goes back to the
            // frame's shared material.
            GLUtil.SafeDestroy(ref m_clipMaterial);
            materialNew = materialBase;
        }
        
        // Assigning Renderer.material creates an instance copy in Unity, so it is only done when
        // the material actually differs.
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
            // The clip rectangle is encoded into the main texture scale and offset, which the
            // hard-clip shader reads; see MakeMainTexSTForClip.
            Vector4 tMainTexST = GLUtil.MakeMainTexSTForClip(finalClipRect);
            m_clipMaterial.mainTextureScale = new Vector2(tMainTexST.x, tMainTexST.y);
            m_clipMaterial.mainTextureOffset = new Vector2(tMainTexST.z, tMainTexST.w);
        }
    }

    /// <summary>
    /// Updates the sprite's border.
    /// </summary>
    protected virtual void UpdateSpriteBorder()
    {
        if (isValid == false)
        {
            return;
        }
        
        // The border is actually specified in positive order in CCW!
        m_sprite.SetBorder(m_tBorder.left, m_tBorder.bottom, m_tBorder.right, m_tBorder.top);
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

        // The node's own colour is tinted by the inherited final colour; for example white times
        // (1,1,1,0.5) gives half alpha.
        m_sprite.color = m_tColor * nodeFinalColor;
    }

    /// <summary>
    /// Updates the sprite's dimensions.
    /// </summary>
    protected virtual void UpdateSpriteDimensions()
    {
        if (isValid == false)
        {
            return;
        }
        
        // The sliced mesh is stretched to the node's content size rather than to the sprite's
        // natural size.
        m_sprite.dimensions = m_tContentSize;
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
        
        // Flipping changes the mesh bounds and therefore transformOffset, so the transform is
        // invalidated only when the flag really changes.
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
        // The flag is cleared after the update, so an exception in UpdateMaterial leaves it set
        // and the update is retried next frame.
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
    /// Validates the sprite's border.
    /// </summary>
    protected virtual void ValidateSpriteBorder()
    {
        if (m_bInvalidSpriteBorder == false)
        {
            return;
        }
        
        UpdateSpriteBorder();   
        m_bInvalidSpriteBorder = false;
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
        
        UpdateSpriteColor();
        m_bInvalidSpriteColor = false;
    }
    
    /// <summary>
    /// Validates the sprite's dimensions.
    /// </summary>
    protected virtual void ValidateSpriteDimensions()
    {
        if (m_bInvalidSpriteDimensions == false)
        {
            return;
        }
        
        UpdateSpriteDimensions();
        m_bInvalidSpriteDimensions = false;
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
    public static GLUISlicedSprite Create()
    {
        return GLUtil.CreateComponent<GLUISlicedSprite>();
    }

    /// <summary>
    /// Creates the instance.
    /// </summary>
    /// <param name="spriteFrame">The sprite frame.</param>
    /// <returns>The instance.</returns>
    public static GLUISlicedSprite Create(GLSpriteFrame spriteFrame)
    {
        // The spriteFrame is assigned after AddComponent so that OnAwake has already created
        // m_sprite.
        GLUISlicedSprite tSprite = GLUtil.CreateComponent<GLUISlicedSprite>();
        tSprite.spriteFrame = spriteFrame;
        return tSprite;
    }

    /// <summary>
    /// Creates the instance.
    /// </summary>
    /// <param name="scd">Sprite collection data.</param>
    /// <param name="sSpriteName">Sprite name.</param>
    /// <returns>The instance.</returns>
    public static GLUISlicedSprite Create(tk2dSpriteCollectionData scd, string sSpriteName)
    {
        return Create(new GLSpriteFrame(scd, sSpriteName));
    }
}
//! @endcond
