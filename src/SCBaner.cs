/// <summary>
/// Frame names for the sprite collection that TK2DSCManager loads under the key SCBaner. Each value
/// equals its constant's name. UIResult and UISetup pass them, together with that collection, to
/// SetSpriteFrame or SetRegularSpriteFrame.
/// </summary>
public static class SCBaner
{
	public const string board_common_paper_m = "board_common_paper_m";
	public const string board_common_paper_s = "board_common_paper_s";
	public const string borad_result_mainpan = "borad_result_mainpan";
	public const string button_seting_logout_normal = "button_seting_logout_normal";
	public const string button_seting_logout_press = "button_seting_logout_press";
	public const string sprit_continue_light = "sprit_continue_light";
	public const string sprit_continue_motion_1 = "sprit_continue_motion_1";
	public const string sprit_continue_motion_2 = "sprit_continue_motion_2";
	public const string sprit_continue_motion_3 = "sprit_continue_motion_3";
	public const string sprit_result_title = "sprit_result_title";
}
