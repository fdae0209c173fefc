/// <summary>
/// Frame names for the collection loaded under the key SCCommon, used by the result and settings
/// popups for their buttons. The settings toggles use the green normal frame as their disabled
/// frame.
/// </summary>
public static class SCCommon
{
	public const string button_common_close = "button_common_close";
	public const string button_common_green_disable = "button_common_green_disable";
	public const string button_common_green_normal = "button_common_green_normal";
	public const string button_common_green_press = "button_common_green_press";
	public const string sprit_main_googleicon_raking = "sprit_main_googleicon_raking";
	public const string sprit_main_googleicon_score = "sprit_main_googleicon_score";
	public const string button_common_gray_normal = "button_common_gray_normal";
	public const string button_common_gray_press = "button_common_gray_press";
}
