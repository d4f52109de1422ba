// Stand-in for the ad service, which can't be had here: its instance is always there, and
// ShowFullBaner shows nothing but counts the full-screen ads asked for.
public class AdmodADS
{
	public static AdmodADS instance = new AdmodADS();

	public int fullBanersAsked;

	public void ShowFullBaner()
	{
		fullBanersAsked++;
	}
}
