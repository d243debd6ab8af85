/*
 * Credit screen view that is hidden or shown by toggling its GameObject, with button handlers that
 * each open a fixed external web page through Application.OpenURL.
 */
using UnityEngine;
using Utage;

[AddComponentMenu("Utage/TemplateUI/Credit")]
public class UtageUguiCredit : UguiView {
	public void Sleep()
	{
		// Deactivating hides the whole screen together with its child UI.
		gameObject.SetActive(false);
		return;
	}
	
	public void WakeUp()
	{
		gameObject.SetActive(true);
		return;
	}

	public void OnPushSoltaRixButton()
	{
		Application.OpenURL("http://studio-home.example/");
	}

	public void OnPushCalterixButton()
	{
		Application.OpenURL("http://publisher-home.example/products/");
	}

	public void OnPushMaterial1Button()
	{
		Application.OpenURL("http://material-one.example/page1.htm");
	}

	public void OnPushMaterial2Button()
	{
		Application.OpenURL("http://material-two.example/");
	}

	public void OnPushMaterial3Button()
	{
		Application.OpenURL("http://material-three.example/");
	}
	
}
