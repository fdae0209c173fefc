/*
 * Turns a layer into a three-state button: touch callbacks move it between normal, pressed and
 * disabled, and a touch that ends inside its bounds raises Clicked. On awake it builds an inner
 * container holding a sprite and a label. The button's content size follows the sprite's bounding
 * size and is copied to the container, whose resize lays the label out again. Each state has a
 * regular and a selected sprite frame and label color, and unset entries fall back to the normal
 * state. Every state or selection change refreshes the sprite, the label color and the container's
 * pressed offset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*
 * Compositions :
 * - container : GLUILayer
 *       |--- sprite : GLUISprite
 *       L--- label : GLUILabel
 */
public class GLUIButton : GLUILayer {

    #region Constants

    public const int kState_Normal = 0;
    public const int kState_Pressed = 1;
    public const int kState_Disabled = 2;
    public const int kStateCount = 3;

    public const int kTextHorizontalAlign_Left = 1;
    public const int kTextHorizontalAlign_Center = 2;
    public const int kTextHorizontalAlign_Right = 3;
    public const int kTextVerticalAlign_Top = 1;
    public const int kTextVerticalAlign_Middle = 2;
    public const int kTextVerticalAlign_Bottom = 3;

    #endregion

    #region Fields

    /// <summary>
    /// Holds one of the kState_ values and starts at kState_Normal (0); it changes only through
    /// SetState.
    /// </summary>
    protected int m_nState;
    /// <summary>
    /// Decides whether the refreshes read the selected tables or the regular ones.
    /// </summary>
    protected bool m_bSelected;

    /// <summary>
    /// The pressed offset moves this container, so the sprite and label shift together.
    /// </summary>
    protected GLUILayer m_container;
    protected GLUISprite m_sprite;
    protected GLUILabel m_label;

    protected string m_sCommandName;
    protected int m_nCommandId;
    protected object m_commandData;

    /// <summary>
    /// Indexed by state; a null entry falls back to the normal entry when the sprite is refreshed.
    /// </summary>
    protected GLSpriteFrame[] m_regularSpriteFrames = new GLSpriteFrame[kStateCount];
    /// <summary>
    /// Null means unset; the label then falls back to the normal color and finally to colorDefault.
    /// </summary>
    protected Color?[] m_regularColors = new Color?[kStateCount];
    protected Vector2 m_tPressedContainerOffsetForRegular = Vector2.zero;

    /// <summary>
    /// Selected entries fall back to the selected normal entry, then to the regular normal entry.
    /// </summary>
    protected GLSpriteFrame[] m_selectedSpriteFrames = new GLSpriteFrame[kStateCount];
    protected Color?[] m_selectedColors = new Color?[kStateCount];
    protected Vector2 m_tPressedContainerOffsetForSelected = Vector2.zero;

    /// <summary>
    /// Insets the label's layout area inside the container; the sprite is not affected by it.
    /// </summary>
    protected GLRectEdge m_tPadding = GLRectEdge.zero;
    protected int m_nTextHorizontalAlign = kTextHorizontalAlign_Center;
    protected int m_nTextVerticalAlign = kTextVerticalAlign_Middle;

    #endregion

    #region Constructors

    public GLUIButton() {}

    #endregion

    #region Events

    public event EventHandler Clicked;
    public event EventHandler StateChanged;

    #endregion

    #region Properties

    /// <summary>
    /// Like font, fontSize, fontStyle and text, this forwards to the label, which exists only after
    /// OnAwake, so using it earlier throws NullReferenceException.
    /// </summary>
    public virtual float characterSize {
        get {
            return m_label.characterSize;
        }
        set {
            m_label.characterSize = value;
        }
    }

    /// <summary>
    /// Clipping is read from and written to the inner container; the base layer's clipped is not
    /// used.
    /// </summary>
    public override bool clipped {
        get {
            return m_container.clipped;
        }
        set {
            m_container.clipped = value;
        }
    }

    /// <summary>
    /// White unless overridden; the label gets this at awake and whenever no color is found for the
    /// current look.
    /// </summary>
    protected virtual Color colorDefault {
        get {
            return Color.white;
        }
    }

    public virtual object commandData {
        get {
            return m_commandData;
        }
        set {
            m_commandData = value;
        }
    }

    public virtual int commandId {
        get {
            return m_nCommandId;
        }
        set {
            m_nCommandId = value;
        }
    }

    public virtual string commandName {
        get {
            return m_sCommandName;
        }
        set {
            m_sCommandName = value;
        }
    }

    public virtual Font font {
        get {
            return m_label.font;
        }
        set {
            m_label.font = value;
        }
    }

    public virtual int fontSize {
        get {
            return m_label.fontSize;
        }
        set {
            m_label.fontSize = value;
        }
    }

    public virtual FontStyle fontStyle {
        get {
            return m_label.fontStyle;
        }
        set {
            m_label.fontStyle = value;
        }
    }

    public virtual GLUILabel label {
        get {
            return m_label;
        }
    }

    /// <summary>
    /// Equal values are ignored; any other value moves the label to fit the new padding.
    /// </summary>
    public virtual GLRectEdge padding {
        get {
            return m_tPadding;
        }
        set {
            if (m_tPadding == value) {
                return;
            }
            m_tPadding = value;
            LayoutContainerChildren();
        }
    }

    public virtual float paddingBottom {
        get {
            return m_tPadding.bottom;
        }
        set {
            if (m_tPadding.bottom == value) {
                return;
            }
            m_tPadding.bottom = value;
            LayoutContainerChildren();
        }
    }

    public virtual float paddingLeft {
        get {
            return m_tPadding.left;
        }
        set {
            if (m_tPadding.left == value) {
                return;
            }
            m_tPadding.left = value;
            LayoutContainerChildren();
        }
    }

    public virtual float paddingRight {
        get {
            return m_tPadding.right;
        }
        set {
            if (m_tPadding.right == value) {
                return;
            }
            m_tPadding.right = value;
            LayoutContainerChildren();
        }
    }

    public virtual float paddingTop {
        get {
            return m_tPadding.top;
        }
        set {
            if (m_tPadding.top == value) {
                return;
            }
            m_tPadding.top = value;
            LayoutContainerChildren();
        }
    }

    /// <summary>
    /// Has an effect only while pressed; LayoutChildren runs at once, so a change during a press
    /// shows immediately.
    /// </summary>
    public virtual Vector2 pressedContainerOffsetForRegular {
        get {
            return m_tPressedContainerOffsetForRegular;
        }
        set {
            if (m_tPressedContainerOffsetForRegular == value) {
                return;
            }
            m_tPressedContainerOffsetForRegular = value;
            LayoutChildren();
        }
    }

    public virtual Vector2 pressedContainerOffsetForSelected {
        get {
            return m_tPressedContainerOffsetForSelected;
        }
        set {
            if (m_tPressedContainerOffsetForSelected == value) {
                return;
            }
            m_tPressedContainerOffsetForSelected = value;
            LayoutChildren();
        }
    }

    /// <summary>
    /// Switching selection refreshes the sprite, label color and offset from the other set of
    /// tables.
    /// </summary>
    public virtual bool selected {
        get {
            return m_bSelected;
        }
        set {
            if (m_bSelected == value) {
                return;
            }
            m_bSelected = value;
            OnSelectedChanged();
        }
    }

    /// <summary>
    /// Read-only from outside; touches and touchEnabled drive the changes.
    /// </summary>
    public virtual int state {
        get {
            return m_nState;
        }
    }

    public virtual string text {
        get {
            return m_label.text;
        }
        set {
            m_label.text = value;
        }
    }

    /// <summary>
    /// Invalid values become center instead of throwing, so 7 is stored as
    /// kTextHorizontalAlign_Center (2).
    /// </summary>
    public virtual int textHorizontalAlign {
        get {
            return m_nTextHorizontalAlign;
        }
        set {
            if (!IsValidTextHorizontalAlign(value)) {
                value = kTextHorizontalAlign_Center;
            }
            if (m_nTextHorizontalAlign == value) {
                return;
            }
            m_nTextHorizontalAlign = value;
            LayoutContainerChildren();
        }
    }

    /// <summary>
    /// Invalid values become middle; equal values skip the relayout.
    /// </summary>
    public virtual int textVerticalAlign {
        get {
            return m_nTextVerticalAlign;
        }
        set {
            if (!IsValidTextVerticalAlign(value)) {
                value = kTextVerticalAlign_Middle;
            }
            if (m_nTextVerticalAlign == value) {
                return;
            }
            m_nTextVerticalAlign = value;
            LayoutContainerChildren();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns the stored entry without fallback, so null means unset; invalid states throw.
    /// </summary>
    public virtual Color? GetRegularColor(int nState) {
        if (!IsValidState(nState)) {
            throw new ArgumentException();
        }
        return m_regularColors[nState];
    }

    /// <summary>
    /// Uses the current state's regular color, else the normal one; the result can still be null.
    /// </summary>
    protected virtual Color? GetRegularColorToUpdate() {
        Color? color = m_regularColors[m_nState];
        return color.HasValue ? color : m_regularColors[kState_Normal];
    }

    public virtual GLSpriteFrame GetRegularSpriteFrame(int nState) {
        if (!IsValidState(nState)) {
            throw new ArgumentException();
        }
        return m_regularSpriteFrames[nState];
    }

    protected virtual GLSpriteFrame GetRegularSpriteFrameToUpdate() {
        GLSpriteFrame spriteFrame = m_regularSpriteFrames[m_nState];
        return spriteFrame != null ? spriteFrame : m_regularSpriteFrames[kState_Normal];
    }

    public virtual Color? GetSelectedColor(int nState) {
        if (!IsValidState(nState)) {
            throw new ArgumentException();
        }
        return m_selectedColors[nState];
    }

    /// <summary>
    /// Fallback chain is selected current, then selected normal, then regular normal. For example,
    /// a selected, pressed button with only a regular normal color set uses that color.
    /// </summary>
    protected virtual Color? GetSelectedColorToUpdate() {
        Color? color = m_selectedColors[m_nState];
        if (color.HasValue) {
            return color;
        }
        color = m_selectedColors[kState_Normal];
        return color.HasValue ? color : m_regularColors[kState_Normal];
    }

    public virtual GLSpriteFrame GetSelectedSpriteFrame(int nState) {
        if (!IsValidState(nState)) {
            throw new ArgumentException();
        }
        return m_selectedSpriteFrames[nState];
    }

    /// <summary>
    /// Same chain as the selected colors: selected current, selected normal, regular normal.
    /// </summary>
    protected virtual GLSpriteFrame GetSelectedSpriteFrameToUpdate() {
        GLSpriteFrame spriteFrame = m_selectedSpriteFrames[m_nState];
        if (spriteFrame != null) {
            return spriteFrame;
        }
        spriteFrame = m_selectedSpriteFrames[kState_Normal];
        return spriteFrame != null ? spriteFrame : m_regularSpriteFrames[kState_Normal];
    }

    /// <summary>
    /// Pressed shifts the container by the offset for the current look; any other state puts it
    /// back at the origin, which undoes the shift on release.
    /// </summary>
    protected virtual void LayoutChildren() {
        Vector2 tContainerPosition = Vector2.zero;
        if (m_nState == kState_Pressed) {
            tContainerPosition = m_bSelected ?
                m_tPressedContainerOffsetForSelected : m_tPressedContainerOffsetForRegular;
        }
        m_container.position = tContainerPosition;
    }

    /// <summary>
    /// Shrinks the container's content size by the padding to get the label's area, then picks an
    /// anchor and a point in that area per alignment, with y growing upward. Example: size 100x40,
    /// padding 10 on each side and 5 top and bottom, centered: the area is x 10, y 5, 80 by 30, the
    /// anchor is (0.5, 0.5) and the position is (50, 20). Padding wider than the size gives a
    /// negative width, used as is.
    /// </summary>
    protected virtual void LayoutContainerChildren() {
        Vector2 tContentSize = m_container.contentSize;
        Rect tContentsBounds = new Rect();
        tContentsBounds.x = m_tPadding.left;
        tContentsBounds.y = m_tPadding.bottom;
        tContentsBounds.width = tContentSize.x - m_tPadding.left - m_tPadding.right;
        tContentsBounds.height = tContentSize.y - m_tPadding.top - m_tPadding.bottom;
        Vector2 tLabelAnchor = Vector2.zero;
        Vector2 tLabelPosition = Vector2.zero;
        if (m_nTextHorizontalAlign == kTextHorizontalAlign_Left) {
            tLabelAnchor.x = 0f;
            tLabelPosition.x = tContentsBounds.x;
        } else if (m_nTextHorizontalAlign == kTextHorizontalAlign_Right) {
            tLabelAnchor.x = 1f;
            tLabelPosition.x = tContentsBounds.xMax;
        } else {
            tLabelAnchor.x = 0.5f;
            tLabelPosition.x = tContentsBounds.x + tContentsBounds.width * 0.5f;
        }
        if (m_nTextVerticalAlign == kTextVerticalAlign_Bottom) {
            tLabelAnchor.y = 0f;
            tLabelPosition.y = tContentsBounds.y;
        } else if (m_nTextVerticalAlign == kTextVerticalAlign_Top) {
            tLabelAnchor.y = 1f;
            tLabelPosition.y = tContentsBounds.yMax;
        } else {
            tLabelAnchor.y = 0.5f;
            tLabelPosition.y = tContentsBounds.y + tContentsBounds.height * 0.5f;
        }
        m_label.anchor = tLabelAnchor;
        m_label.position = tLabelPosition;
    }

    /// <summary>
    /// Creates the container at the button's current content size, then the sprite and the label
    /// inside it. The three event handlers hooked here keep size and layout in step afterwards.
    /// </summary>
    protected override void OnAwake() {
        base.OnAwake();
        
        GLUILayer container = GLUILayer.Create(contentSize);
        container.ContentResize += new EventHandler(OnContainer_ContentResize);
        AddChild(container);
        m_container = container;

        GLUISprite sprite = GLUISprite.Create();
        sprite.BoundingSizeChanged += new EventHandler(OnSprite_BoundingSizeChanged);
        m_container.AddChild(sprite);
        m_sprite = sprite;

        GLUILabel label = GLUILabel.Create();
        label.BoundingSizeChanged += new EventHandler(OnLabel_BoundingSizeChanged);
        label.color = colorDefault;
        m_container.AddChild(label);
        m_label = label;
    }

    /// <summary>
    /// Re-lays the label whenever the container's size changes, including the copies made in
    /// OnContentResize.
    /// </summary>
    protected virtual void OnContainer_ContentResize(object sender, EventArgs e) {
        LayoutContainerChildren();
    }

    protected override void OnContentResize() {
        base.OnContentResize();
        m_container.contentSize = contentSize;
    }

    /// <summary>
    /// A resized label goes through the same anchor and position rules again.
    /// </summary>
    protected virtual void OnLabel_BoundingSizeChanged(object sender, EventArgs e) {
        LayoutContainerChildren();
    }

    protected virtual void OnSelectedChanged() {
        UpdateSprite();
        UpdateLabelColor();
        LayoutChildren();
    }

    /// <summary>
    /// The sprite's new bounding size becomes the button's content size, which OnContentResize
    /// passes on to the container.
    /// </summary>
    protected virtual void OnSprite_BoundingSizeChanged(object sender, EventArgs e) {
        UpdateContentSize();
    }

    /// <summary>
    /// Runs before StateChanged is raised, so listeners see the refreshed sprite, color and offset.
    /// </summary>
    protected virtual void OnStateChanged() {
        UpdateSprite();
        UpdateLabelColor();
        LayoutChildren();
    }

    /// <summary>
    /// Disabling forces kState_Disabled; re-enabling returns to normal, even if a press was under
    /// way.
    /// </summary>
    protected override void OnTouchEnabledChanged() {
        base.OnTouchEnabledChanged();
        SetState(m_bTouchEnabled ? kState_Normal : kState_Disabled);
    }

    /// <summary>
    /// Always enters the pressed state and returns true.
    /// </summary>
    protected override bool OnTouchBegan(GLTouchInfo touchInfo) {
        base.OnTouchBegan(touchInfo);
        SetState(kState_Pressed);
        return true;
    }

    protected override void OnTouchCanceled(GLTouchInfo touchInfo) {
        base.OnTouchCanceled(touchInfo);
        SetState(kState_Normal);
    }

    /// <summary>
    /// The state resets before Clicked, so handlers see a normal button; a release outside the
    /// bounds only resets.
    /// </summary>
    protected override void OnTouchEnded(GLTouchInfo touchInfo) {
        base.OnTouchEnded(touchInfo);
        SetState(kState_Normal);
        if (ContainsPoint(touchInfo.localPosition)) {
            RaiseClicked();
        }
    }

    /// <summary>
    /// Dragging out shows normal and dragging back in shows pressed; SetState ignores repeats, so
    /// moves within one region cause no refresh.
    /// </summary>
    protected override void OnTouchMoved(GLTouchInfo touchInfo) {
        base.OnTouchMoved(touchInfo);
        if (ContainsPoint(touchInfo.localPosition)) {
            SetState(kState_Pressed);
        } else {
            SetState(kState_Normal);
        }
    }

    protected virtual void RaiseClicked() {
        if (Clicked != null) {
            Clicked(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Unlike GetRegularColor this has no state check, so an index outside 0 to 2 throws
    /// IndexOutOfRangeException from the array; the other Of methods behave the same.
    /// </summary>
    public virtual Color? RegularColorOf(int nState) {
        return m_regularColors[nState];
    }

    public virtual GLSpriteFrame RegularSpriteFrameOf(int nState) {
        return m_regularSpriteFrames[nState];
    }

    public virtual Color? SelectedColorOf(int nState) {
        return m_selectedColors[nState];
    }

    public virtual GLSpriteFrame SelectedSpriteFrameOf(int nState) {
        return m_selectedSpriteFrames[nState];
    }

    /// <summary>
    /// Equal values, null against null included, return early without a refresh.
    /// </summary>
    public virtual void SetRegularColor(int nState, Color? ntColor) {
        if (!IsValidState(nState)) {
            throw new ArgumentException();
        }
        if (ntColor == m_regularColors[nState]) {
            return;
        }
        m_regularColors[nState] = ntColor;
        // Only the look in use is refreshed; a state matters if it is the current one or the
        // normal one it falls back to, which the selected look also falls back to.
        if (!m_bSelected || nState == kState_Normal) {
            if (nState == m_nState || nState == kState_Normal) {
                UpdateLabelColor();
            }
        }
    }

    /// <summary>
    /// Refreshes under the same condition as the colors, so frames for a look not in use are stored
    /// silently.
    /// </summary>
    public virtual void SetRegularSpriteFrame(int nState, GLSpriteFrame spriteFrame) {
        if (!IsValidState(nState)) {
            throw new ArgumentException();
        }
        if (spriteFrame == m_regularSpriteFrames[nState]) {
            return;
        }
        m_regularSpriteFrames[nState] = spriteFrame;
        if (!m_bSelected || nState == kState_Normal) {
            if (nState == m_nState || nState == kState_Normal) {
                UpdateSprite();
            }
        }
    }

    /// <summary>
    /// The GLSpriteFrame constructor throws ArgumentException for an unknown name before anything
    /// is stored.
    /// </summary>
    public virtual void SetRegularSpriteFrame(int nState, tk2dSpriteCollectionData scd, string sSpriteName) {
        SetRegularSpriteFrame(nState, new GLSpriteFrame(scd, sSpriteName));
    }

    /// <summary>
    /// Refreshes only while selected, since the regular look never reads the selected tables.
    /// </summary>
    public virtual void SetSelectedColor(int nState, Color? ntColor) {
        if (!IsValidState(nState)) {
            throw new ArgumentException();
        }
        if (ntColor == m_selectedColors[nState]) {
            return;
        }
        m_selectedColors[nState] = ntColor;
        if (m_bSelected) {
            if (nState == m_nState || nState == kState_Normal) {
                UpdateLabelColor();
            }
        }
    }

    public virtual void SetSelectedSpriteFrame(int nState, GLSpriteFrame spriteFrame) {
        if (!IsValidState(nState)) {
            throw new ArgumentException();
        }
        if (spriteFrame == m_selectedSpriteFrames[nState]) {
            return;
        }
        m_selectedSpriteFrames[nState] = spriteFrame;
        if (m_bSelected) {
            if (nState == m_nState || nState == kState_Normal) {
                UpdateSprite();
            }
        }
    }

    public virtual void SetSelectedSpriteFrame(int nState, tk2dSpriteCollectionData scd, string sSpriteName) {
        SetSelectedSpriteFrame(nState, new GLSpriteFrame(scd, sSpriteName));
    }

    /// <summary>
    /// Invalid states throw; the same state is a no-op, so StateChanged fires only on a real
    /// transition.
    /// </summary>
    protected virtual void SetState(int nState) {
        if (!IsValidState(nState)) {
            throw new ArgumentException();
        }
        if (m_nState == nState) {
            return;
        }
        m_nState = nState;
        OnStateChanged();
        if (StateChanged != null) {
            StateChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Content size comes from the sprite alone; the label's size plays no part.
    /// </summary>
    protected virtual void UpdateContentSize() {
        contentSize = m_sprite.boundingSize;
    }

    /// <summary>
    /// When every fallback is null the label gets colorDefault.
    /// </summary>
    protected virtual void UpdateLabelColor() {
        Color? color = m_bSelected ? GetSelectedColorToUpdate() : GetRegularColorToUpdate();
        m_label.color = color.GetValueOrDefault(colorDefault);
    }

    /// <summary>
    /// If no frame is found even after the fallbacks, the sprite keeps whatever frame it last had.
    /// </summary>
    protected virtual void UpdateSprite() {
        GLSpriteFrame spriteFrame = m_bSelected ? GetSelectedSpriteFrameToUpdate() : GetRegularSpriteFrameToUpdate();
        if (spriteFrame == null) {
            return;
        }
        m_sprite.spriteFrame = spriteFrame;
    }

    #endregion

    #region Statics

    public static GLUIButton Create() {
        return GLUtil.CreateComponent<GLUIButton>();
    }

    /// <summary>
    /// Accepts exactly 0, 1 and 2; kStateCount (3) is a size, not a state.
    /// </summary>
    public static bool IsValidState(int nState) {
        return nState == kState_Normal || nState == kState_Pressed || nState == kState_Disabled;
    }

    public static bool IsValidTextHorizontalAlign(int nAlign) {
        return nAlign == kTextHorizontalAlign_Left || nAlign == kTextHorizontalAlign_Center ||
            nAlign == kTextHorizontalAlign_Right;
    }

    public static bool IsValidTextVerticalAlign(int nAlign) {
        return nAlign == kTextVerticalAlign_Top || nAlign == kTextVerticalAlign_Middle ||
            nAlign == kTextVerticalAlign_Bottom;
    }

    #endregion
}
