// Stand-ins for the services that can't be had here: the ad network (banners, interstitials, video
// rewards), the native share/webview buttons, social sharing and the developer's page. Each logs
// what it was asked and does nothing more; the video reward never arrives by itself.
using UnityEngine;

public class AdsManager
{
	public static AdsManager instance = new AdsManager();
	public void ctrlShowBanner(int iBannerNo, bool bShow) { Debug.Log("AdsManager.ctrlShowBanner " + iBannerNo + " " + bShow); }
	public void ctrlShowInters(bool bShow, float fWait) { Debug.Log("AdsManager.ctrlShowInters " + bShow + " " + fWait); }
}

public class ClickHandler
{
	public static ClickHandler Instance = new ClickHandler();
	public void onShowBtnClick() { Debug.Log("ClickHandler.onShowBtnClick"); }
	public void onHideBtnClick() { Debug.Log("ClickHandler.onHideBtnClick"); }
	public void onReloadBtnClick() { Debug.Log("ClickHandler.onReloadBtnClick"); }
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public void setMovieRewardSrcObject(GameObject go) { Debug.Log("Adfurikun.setMovieRewardSrcObject " + go.name); }
	public void playMovieReward() { Debug.Log("Adfurikun.playMovieReward"); }
}

public static class SocialConnector
{
	public static void Share(string text, string url, string textureUrl) { Debug.Log("SocialConnector.Share " + text + " " + url + " " + textureUrl); }
}

public class DevConnector
{
	public static DevConnector Instance = new DevConnector();
	public void OpenURL_DevWeb() { Debug.Log("DevConnector.OpenURL_DevWeb"); }
}
