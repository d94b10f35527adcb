/*
 * Animates the hamster sprite. Update steps through the current motion's frame numbers every
 * changeTime seconds, and after motionTime seconds it switches to that motion's nextMotionType.
 * CatMotion is indexed by MotionType, so its entries stay in enum order. SetMotion resets both
 * timers and the frame and shows frame 0 at once. Every public motion change goes through it.
 */
using UnityEngine;

/// <summary>
/// ハムスター。モーションごとにコマを送り、motionTime が過ぎたら次のモーションへ
/// </summary>
public class CatManager : MonoBehaviour
{
	public enum MotionType
	{
		Walk,
		Sleep,
		Wheel,
		WheelOut,	//回し車から降りる
		GiveUp,
	}

	[System.Serializable]
	public class Motion
	{
		public int[] frames;			//コマの画像番号
		public float changeTime = 0.5f;	//コマ送りの間隔
		public float motionTime = 5f;	//モーションの長さ
		public MotionType nextMotionType;

		public Motion(MotionType nextMotionType, params int[] frames)
		{
			this.nextMotionType = nextMotionType;
			this.frames = frames;
		}
	}

	public int catId = 1;
	public UISprite catSprite;
	/// <summary>
	/// With the defaults, Walk shows frames 1 and 2 alternating every 0.5 s for 5 s, then turns to
	/// Sleep, and Wheel leads to WheelOut and then to Walk.
	/// </summary>
	public Motion[] CatMotion = {
		new Motion(MotionType.Sleep, 1, 2),
		new Motion(MotionType.Walk, 3, 4),
		new Motion(MotionType.WheelOut, 5, 6),
		new Motion(MotionType.Walk, 7),
		new Motion(MotionType.Sleep, 8),
	};
	public MotionType motionType;
	public float changeTimer;

	private float motionTimer;
	private int frameIndex;

	void Update()
	{
		var motion = CatMotion[(int)motionType];
		motionTimer += Time.deltaTime;
		// On the update that switches motion, no frame step also happens.
		if (motionTimer >= motion.motionTime) {
			SetMotion(motion.nextMotionType);
			return;
		}
		changeTimer += Time.deltaTime;
		if (changeTimer >= motion.changeTime) {
			changeTimer = 0f;
			// Wraps around; a one-frame motion such as WheelOut keeps showing frame 7.
			frameIndex = (frameIndex + 1) % motion.frames.Length;
			catSprite.spriteName = GetImageName(catId, motion.frames[frameIndex]);
		}
	}

	/// <summary>
	/// 同じモーションならそのまま続ける
	/// </summary>
	public void ChangeMotion(MotionType type)
	{
		if (type != motionType) {
			SetMotion(type);
		}
	}

	private void SetMotion(MotionType type)
	{
		motionType = type;
		motionTimer = 0f;
		changeTimer = 0f;
		frameIndex = 0;
		catSprite.spriteName = GetImageName(catId, CatMotion[(int)type].frames[0]);
	}

	public void SetWheel(WheelManager wheel, bool on)
	{
		if (on) {
			// A horizontally flipped sprite passes true, so the wheel turns with the direction the
			// hamster faces.
			wheel.StartRotation(catSprite.flip == UISprite.Flip.Horizontally);
			SetMotion(MotionType.Wheel);
		} else {
			wheel.Stop();
			SetMotion(MotionType.WheelOut);
		}
	}

	public void SetGiveUp(WheelManager wheel)
	{
		SetMotion(MotionType.GiveUp);
	}

	/// <summary>
	/// ケージの中の姿にする
	/// </summary>
	public void ChangeCatCage()
	{
		SetMotion(MotionType.Walk);
	}

	public static string GetImageName(int catId, int frame)
	{
		// For example, catId 1 and frame 3 give "hamster_1_3".
		return "hamster_" + catId + "_" + frame;
	}
}
