/// <summary>
/// Frame names for the collection loaded under the key SCDGCommon. Both popups draw BG_pause from
/// it as their backdrop.
/// </summary>
public static class SCDGCommon
{
	public const string BG_pause = "BG_pause";
	public const string BG_title_steel = "BG_title_steel";
	public const string Red_signin_Long_hover_44dp = "Red_signin_Long_hover_44dp";
	public const string Red_signin_Long_press_44dp = "Red_signin_Long_press_44dp";
	public const string sprite_login_text_box = "sprite_login_text_box";
	public const string Transparency = "Transparency";
}
