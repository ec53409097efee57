/*
 * Runs a pick-one-of-three gift panel. Clicking a gift reveals a random reward behind every
 * button: the clicked one at once, credited to GameData, and the other two a second later, greyed
 * and not credited. Gift buttons lock after the pick, and the close button stays locked until the
 * delayed reveals, then destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyBonus : MonoBehaviour {

	public Transform buttonOne;

	public Transform buttonTwo;

	public Transform buttonThree;

	public Transform buttonClose;

	public Transform dailyParticle;

	public Transform dailyParticle1;

	public Transform dailyParticle2;

	static Dictionary<string, int> giftAmounts;

	private MenuManager menuMgr;

	private AudioManager audioMgr;

	void Start () {
		menuMgr = GameObject.Find ("MenuManager").GetComponent<MenuManager>();
		audioMgr = GameObject.FindWithTag ("AudioManager").GetComponent<AudioManager>();

		UIEventListener.Get(buttonOne.gameObject).onClick = GiftClickHandler;
		UIEventListener.Get(buttonTwo.gameObject).onClick = GiftClickHandler;
		UIEventListener.Get(buttonThree.gameObject).onClick = GiftClickHandler;
		UIEventListener.Get(buttonClose.gameObject).onClick = CloseClickHandler;

		menuMgr.SetEggGoldUIStatus (true);

		MenuManager.RefreshEggNum ();

		MenuManager.RefreshCoinNum ();
	}

	void GiftClickHandler (GameObject gameobj) {
		audioMgr.BtnSoundPlay ();

		// Closing destroys this object, which would stop the pending reveal coroutines;
		// ParticlePlay re-enables it.
		buttonClose.collider.enabled = false;

		// The button is identified by its name after the first six characters, so a name such as
		// ButtonTwo yields Two; ParticlePlay uses the same rule.
		string suffixTemp = gameobj.name.Substring(6);
		if(suffixTemp == "One")
		{
			StartCoroutine(RandomExtractGifts(buttonOne, true, .0f));
			StartCoroutine(ParticlePlay(buttonOne, .0f));
		}else{
			StartCoroutine(RandomExtractGifts(buttonOne, false, 1.0f));
			StartCoroutine(ParticlePlay(buttonOne, 1.0f));
		}

		if(suffixTemp == "Two")
		{
			StartCoroutine(RandomExtractGifts(buttonTwo, true, .0f));
			StartCoroutine(ParticlePlay(buttonTwo, .0f));
		}else{
			StartCoroutine(RandomExtractGifts(buttonTwo, false, 1.0f));
			StartCoroutine(ParticlePlay(buttonTwo, 1.0f));
		}

		if(suffixTemp == "Three")
		{
			StartCoroutine(RandomExtractGifts(buttonThree, true, .0f));
			StartCoroutine(ParticlePlay(buttonThree, .0f));
		}else{
			StartCoroutine(RandomExtractGifts(buttonThree, false, 1.0f));
			StartCoroutine(ParticlePlay(buttonThree, 1.0f));
		}

		ButtonColliderEnable (false);
	}

	void CloseClickHandler (GameObject gameobj) {
		audioMgr.BtnSoundPlay ();

		menuMgr.SetEggGoldUIStatus (false);

		Destroy (this.gameObject);

		Resources.UnloadUnusedAssets ();
	}

	private void ButtonColliderEnable(bool isenable)
	{
		buttonOne.collider.enabled = isenable;
		buttonTwo.collider.enabled = isenable;
		buttonThree.collider.enabled = isenable;
	}

	IEnumerator ParticlePlay (Transform button, float time) {
		yield return new WaitForSeconds(time);

		// Only delayed calls re-enable closing, so it opens one second after the click, when the
		// unchosen gifts are revealed.
		if(time > 0 && !buttonClose.collider.enabled)
			buttonClose.collider.enabled = true;

		switch(button.name.Substring(6))
		{
		case "One":
			dailyParticle.particleSystem.Play();
			break;
		case "Two":
			dailyParticle1.particleSystem.Play();
			break;
		case "Three":
			dailyParticle2.particleSystem.Play();
			break;
		}
	}

	IEnumerator RandomExtractGifts(Transform button, bool isChosen, float delaytime) {
		
		yield return new WaitForSeconds(delaytime);

		RandomGifts (button, isChosen);
	}
	
	private void RandomGifts(Transform button, bool isChosen)
	{
		UISprite sp = button.FindChild ("Background").GetComponent<UISprite> ();
		UILabel lb = button.FindChild ("Label").GetComponent<UILabel> ();
		string spriteName = string.Empty;

		// Range over floats gives a value from 0 to 1. Below 0.5 gives 20 coins (50%), below 0.8
		// gives 50 coins (30%), and the rest give one egg (20%). For example, 0.65 gives the
		// gcoin_02 sprite and 50 coins.
		float rand = UnityEngine.Random.Range (.0f, 1.0f);
		int numEgg = 0;
		int numCoin = 0;
		if (rand < .5f) {
			spriteName = "gcoin_01";
			numCoin = 20;
		} else if (rand < .8f) {
			spriteName = "gcoin_02";
			numCoin = 50;
		} else {
			spriteName = "fuhuo";
			numEgg = 1;
		}

		if(isChosen)
		{
			GameData.EasterEggsNumber += numEgg;

			GameData.GoldCoinNumber += numCoin;
		}else{
			sp.color = new Color(.5f, .5f, .5f);
		}

		// Runs once per button, so the counts refresh after each of the three reveals.
		menuMgr.SetEggGoldUIStatus (true);

		MenuManager.RefreshEggNum ();
		
		MenuManager.RefreshCoinNum ();

		sp.spriteName = spriteName;
		sp.SetDimensions (130, 130);
		// The label shows whichever reward was drawn, since the other count stays zero.
		if(numEgg != 0)
		{
			lb.text = numEgg.ToString();
		}else{
			lb.text = numCoin.ToString();
		}
		lb.enabled = true;
	}
}
