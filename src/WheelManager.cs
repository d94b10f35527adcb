/*
 * Spins a wheel and animates it. While it is switched on, power accelerates up to MaxPower, and in
 * the game it only climbs back to MinPower. Power decays every frame and advances a three-frame
 * sprite cycle in the flip direction. WheelGame writes the limits and gameFlag each frame.
 */
using UnityEngine;

public class WheelManager : FurnitureManager {
	public const float MaxAnimeSpan = 3;
	public const float MaxAnimeFrame = 24;
	private int AnimeMax = 3;

	public bool useFlag;
	public float animeCount;
	public float rotationPower;
	public int animeIndexCount;
	public bool flipFlag;
	public bool gameFlag;

	private float sePlayTime;

	public float AddRotaionPower = 22;		//スピード増加する加算値
	public float DownRotationPower = 7f;	//速度の減衰値
	public float MaxPower = 80;				//速度Max
	public float MinPower = 80;

	private void Start() {
		Init();
		ChangeSprite(itemNo);
	}

	private void Update() {
		//速度が上限値以下なら、速度加算値で加速する。
		if(useFlag == true) {
			if(gameFlag == true) {		//ゲーム中は最低速度以下にはならない
				// In the game, power below MinPower rises at AddRotaionPower minus the decay. For
				// example, 22 - 7 gives a net 15 per second.
				if(rotationPower < MinPower) {
					rotationPower += AddRotaionPower * Time.deltaTime;
					if(rotationPower > MinPower) {
						rotationPower = MinPower;
					}
				}
			} else {
				rotationPower += AddRotaionPower * Time.deltaTime;
			}
			if(rotationPower >= MaxPower) {
				rotationPower = MaxPower;
			}			
			sePlayTime += Time.deltaTime;
		}

		//アニメーションを進める
		while(animeCount >= MaxAnimeSpan) {
			if(flipFlag == false) {
				animeIndexCount++;
				if(animeIndexCount >= AnimeMax) {
					animeIndexCount = 0;
				}
			} else {
				animeIndexCount--;
				if(animeIndexCount < 0) {
					animeIndexCount = AnimeMax - 1;
				}
			}
			
			animeCount -= MaxAnimeSpan;

			itemSprite.spriteName = "wheel_" + itemNo + "_" + (animeIndexCount + 1);
		}
		animeCount += rotationPower * Time.deltaTime;

		//減衰
			rotationPower -= DownRotationPower * Time.deltaTime;
			if(rotationPower <= 0f) {
				rotationPower = 0f;
			}

		//効果音
		if(sePlayTime > 1f) {
			MainManager.instance.PlaySound(MainManager.SoundType.Wheel);
			sePlayTime = 0f;
		}
	}

	//スイッチを入れたら使う
	public void StartRotation(bool flip) {
		useFlag = true;
		flipFlag = flip;
		// The start kick scales with the frame time.
		rotationPower += AddRotaionPower * 30f * Time.deltaTime;
		MainManager.instance.PlaySound(MainManager.SoundType.Wheel);
	}

	//止めたいとき
	public void Stop() {
		rotationPower = 0f;
		useFlag = false;
	}
}
