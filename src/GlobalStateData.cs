/// <summary>
/// State kept for the whole run, across scene loads.
/// </summary>
public class GlobalStateData {
	public static GlobalStateData Instance = new GlobalStateData();
	// The promotion's splash scene is loaded once per run.
	public bool interstitialShown;
}
