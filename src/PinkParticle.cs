/*
 * Drives a pink overlay that Utage save data can restore. PinkParticleManager plays or stops its
 * own and a child particle system and fades their tint alpha between 0 and 0.5. Alongside, it asks
 * the scene's PinkBack to fade its sprite alpha between 0 and 1 over the same time. The shown flag
 * is saved with a version number, and on load only a change of state triggers a fade, with zero
 * duration.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Utage;

public class PinkBack : MonoBehaviour {

	public void FadeIn(float time)
	{
		// Stopping any running fade first keeps an unfinished fade-out from overwriting this
		// fade-in every frame.
		StopAllCoroutines();
		StartCoroutine(fadeIn(time));
	}
	
	IEnumerator fadeIn(float time)
	{
		float fTime = 0.0f; //StartCoroutineで実行されたメソッド内で、ローカル変数を宣言
		while (fTime < time)
		{
			GetComponent<SpriteRenderer>().color=new Color(1,1,1, fTime / time);
			yield return new WaitForEndOfFrame();
			fTime += Time.deltaTime;
		}
		// The loop exits before alpha reaches 1, so the end value is set here. With a time of 0
		// the loop is skipped and the sprite jumps straight to opaque.
		GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
	}
	
	public void FadeOut(float time)
	{
		StopAllCoroutines();
		StartCoroutine(fadeOut(time));
	}
	
	IEnumerator fadeOut(float time)
	{
		float fTime = 0.0f; //StartCoroutineで実行されたメソッド内で、ローカル変数を宣言
		while (fTime < time)
		{
			GetComponent<SpriteRenderer>() .color=new Color(1,1,1, 1-fTime / time);
			yield return new WaitForEndOfFrame();
			fTime += Time.deltaTime;
		}
		GetComponent<SpriteRenderer>() .color=new Color(1,1,1, 0);
	}
}



public class PinkParticleManager : MonoBehaviour,IAdvCustomSaveDataIO {
	#region IAdvCustomSaveDataIO implementation

	const int Version = 0;

	bool isShow;

	public void FadeIn(float time)
	{
		isShow = true;
		FindObjectOfType<PinkBack>().FadeIn(time);
		GetComponent<ParticleSystem>().Play();
		GetComponentInChildren<ParticleSystem>().Play();
		StopAllCoroutines();
		StartCoroutine(fadeIn(time));
	}

	IEnumerator fadeIn(float time)
	{
		float fTime = 0.0f; //StartCoroutineで実行されたメソッド内で、ローカル変数を宣言
		while (fTime < time)
		{
			// Tint alpha is half the elapsed fraction, e.g. time 2 with 1 second elapsed gives
			// 0.25, reaching 0.5 at the end.
			GetComponent<ParticleSystemRenderer>().material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f, fTime / time*0.5f));
			GetComponentInChildren<ParticleSystemRenderer>().material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f, fTime / time*0.5f));
			yield return new WaitForEndOfFrame();
			fTime += Time.deltaTime;
		}
		GetComponent<ParticleSystemRenderer>().material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f, 0.5f));
		GetComponentInChildren<ParticleSystemRenderer>().material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,  0.5f));
	}

	public void FadeOut(float time)
	{
		isShow = false;
		FindObjectOfType<PinkBack>().FadeOut(time);
		// Existing particles vanish at once instead of fading, and only the tint keeps fading
		// afterwards.
		GetComponent<ParticleSystem>().Stop();
		GetComponent<ParticleSystem>().Clear();
		GetComponentInChildren<ParticleSystem>().Stop();
		GetComponentInChildren<ParticleSystem>().Clear();
		StopAllCoroutines();
		StartCoroutine(fadeOut(time));
	}

	IEnumerator fadeOut(float time)
	{
		float fTime = 0.0f; //StartCoroutineで実行されたメソッド内で、ローカル変数を宣言
		while (fTime < time)
		{
			GetComponent<ParticleSystemRenderer>().material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f, 0.5f- fTime / time*0.5f));
			GetComponentInChildren<ParticleSystemRenderer>().material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f, 0.5f-fTime / time*0.5f));
			yield return new WaitForEndOfFrame();
			fTime += Time.deltaTime;
		}
		GetComponent<ParticleSystemRenderer>().material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f, 0f));
		GetComponentInChildren<ParticleSystemRenderer>().material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f, 0f));
	}

	public string SaveKey { get { return "PinkEnable"; } }

	public void OnClear()
	{
		isShow = false;
		FadeOut(0);
	}

	public void OnWrite(BinaryWriter writer)
	{
		writer.Write( Version );
		writer.Write(isShow);
	}

	public void OnRead(BinaryReader reader)
	{
		int version = reader.ReadInt32( );
		if(version==Version)
		{
			bool newIsShow = reader.ReadBoolean();
			
			// Acting only on a change avoids restarting particles that already match the loaded
			// state.
			if(isShow != newIsShow)
			{
				if(newIsShow)
				{
					FadeIn(0);
				}
				else
				{
					FadeOut(0);
				}
			}
			
		}
		else
		{
			// For an unknown version the flag is left unread and the current state stays as it is.
			Debug.LogError( LanguageErrorMsg.LocalizeTextFormat(ErrorMsg.UnknownVersion, version) );
		}
	}
	#endregion
	

}
