/// <summary>
/// Frame names for the sprite collection loaded under the key SCBackground, each string equal to
/// its constant's name.
/// </summary>
public static class SCBackground
{
	public const string BG_inplay_type1_BG = "BG_inplay_type1_BG";
	public const string BG_inplay_type1_ground = "BG_inplay_type1_ground";
	public const string sprit_DGFightrer_loading = "sprit_DGFightrer_loading";
}
