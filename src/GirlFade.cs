/*
 * Cycles a faint image through a set of sprites forever. Each pass picks a sprite other than the
 * current one, sizes and places it at a random offset, and fades it in to fadeMax. It then holds
 * for showDuration, fades out and starts the next pass.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GirlFade : MonoBehaviour
{
	public Image GirlImage;
	public Sprite[] GirlSprite;

	int nowGirlIndex;
	public float fadeDuration=0.5f;
	public float showDuration=1;
	public float fadeMax=0.4f;
	// Use this for initialization
	void Start ()
	{
		GirlImage.color = new Color(0, 0, 0, 0);
		StartCoroutine(ShowGirlImage());
	}

	IEnumerator ShowGirlImage()
	{
		// Integer Random.Range excludes its upper bound, so this draws from every index but the
		// last. A draw equal to the current index is swapped for the last one, e.g. with 4 sprites
		// and current 2, a draw of 2 becomes 3.
		int nextGirlIndex = Random.Range(0, GirlSprite.Length-1);
		if(nextGirlIndex==nowGirlIndex)
		{
			nextGirlIndex = GirlSprite.Length-1;
		}
		nowGirlIndex = nextGirlIndex;
		GirlImage.sprite = GirlSprite[nowGirlIndex];
		GirlImage.SetNativeSize();
		GirlImage.GetComponent<RectTransform>().anchoredPosition= new Vector3(Random.Range(-200, (GirlImage.GetComponent<RectTransform>().sizeDelta.x - GetComponent<RectTransform>().sizeDelta.x)+200)
		                                                                  , Random.Range(500, (GirlImage.GetComponent<RectTransform>().sizeDelta.y - GetComponent<RectTransform>().sizeDelta.y))
		                                                                  , 0);
		{
			float fTime = 0.0f; //StartCoroutineで実行されたメソッド内で、ローカル変数を宣言
			while (fTime < fadeDuration)
			{
				// Alpha rises linearly toward fadeMax, e.g. 0.25 s into a 0.5 s fade gives 0.5 *
				// 0.4 = 0.2.
				GirlImage.color = new Color(1, 1, 1, (fTime / fadeDuration)*fadeMax);
				yield return new WaitForEndOfFrame();
				fTime += Time.deltaTime;
			}
		}
		yield return new WaitForSeconds(showDuration);
		{
			float fTime = 0.0f; //StartCoroutineで実行されたメソッド内で、ローカル変数を宣言
			while (fTime < fadeDuration)
			{
				GirlImage.color = new Color(1, 1, 1, ((1-fTime / fadeDuration) )*fadeMax);
				yield return new WaitForEndOfFrame();
				fTime += Time.deltaTime;
			}
		}
		StartCoroutine(ShowGirlImage());
	}
}
