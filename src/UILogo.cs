/// <summary>
/// Builds a full-screen 1920 by 1080 logo popup, centered on the virtual screen, that shows only
/// the background and ground sprites, with the ground added after the background so it draws on
/// top; Create returns a new instance through the component helper.
/// </summary>
public class UILogo : GLUIPopup
{
    //-------------------------------------------------------------
    // public constant
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;
    //-------------------------------------------------------------

    //-------------------------------------------------------------
    // public method
    public UILogo()
    {

    }

    protected override void OnAwake()
    {
        base.OnAwake();

        // root setting
        this.SetContentSize(kContentWidth, kContentHeight);
        this.SetAnchor(0.5f, 0.5f);
        // With the anchor at the center, placing the popup at half the virtual screen size centers
        // it.
        this.position = GLScreen.virtualSize * 0.5f;

        GLUISprite sprBackground = GLUISprite.Create();
        // Both frames come from the same background sheet that UIMain uses.
        sprBackground.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_type1_BG");
        AddChild(sprBackground);

        GLUISprite sprGround = GLUISprite.Create();
        sprGround.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_type1_ground");
        AddChild(sprGround);

    }

    public static UILogo Create()
    {
        return GLUtil.CreateComponent<UILogo>();
    }

    //-------------------------------------------------------------
}
