/*
 * Moves one ball. A shot ball flies upward at WheelGame.PlayerSpeed until its trigger meets a
 * collider. Hitting the wheel collider reports Success and anything else reports Miss. A ball that
 * sticks regrows its needle sprite to its original height.
 */
using UnityEngine;

public class WheelTarget : MonoBehaviour {
    private const int NeedleSpeed = 8;
	public WheelGame wheelGame;
	public UISprite ball;			//ショットに当たる？ボールの見た目用
	public UISprite needle;			//的中したときに、針が刺さっていくアニメーションしてる針
	public SphereCollider collider;	//的中判定を進行方向にあるかの判定
	public bool ready;				//投げるターゲットが正しい位置にきているかのフラグ
	public bool shoot;				//投げるターゲット（投げるターゲットが回し車にあたる場合はフラグを回し車のターゲットのほうに付ける）
	public bool needleAnime;
	public bool player;				//投げるターゲットかどうか

	private int needleHeight;
    
	private void Update() {
		if(wheelGame == null) {
			return;
		}
        if(shoot == true) {
    		this.gameObject.transform.localPosition += Time.deltaTime * Vector3.up * WheelGame.PlayerSpeed;
        }
		if(needle != null && needleAnime == true) {
			if(needle.height < needleHeight) {
				needle.SetDimensions(needle.width, needle.height + NeedleSpeed);
				if(needle.height >= needleHeight) {
					needle.SetDimensions(needle.width, needleHeight);
					needleAnime = false;
				}
			}
		}
    }

	//的中したタイミングで、
	private void OnTriggerEnter(Collider col) {
		// Only a ready ball in flight reacts to a collision.
		if(ready == false || shoot == false || wheelGame == null || col == null) {
			return;
		}

		//飛ばしてきたターゲットと飛んでいく先でターゲットがかぶっている（カゲ）ので、カゲの判定を排除
		if(col.transform.parent != null) {
			WheelTarget wt = col.transform.parent.GetComponent<WheelTarget>();
			if(wt != null && wt.player == true) {
				return;
			}
		}
		
		shoot = false;
        wheelGame.RemoveTargetPlayer(this);
        if(col == wheelGame.wheelCollider) {
            wheelGame.Success(this);
        }
		else {
			wheelGame.Miss(this);
		}
	}

	public void SetNeedleAnime() {
		if(needle == null) {
			return;
		}
		// The original height is stored before shrinking to 2. Update then grows the needle by 8
		// per frame up to that height.
		needleHeight = needle.height;
		needle.SetDimensions(needle.width, 2);
		needle.alpha = 1f;
		needleAnime = true;
	}
}
