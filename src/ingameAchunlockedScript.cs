using UnityEngine;
using UnityEngine.UI;

public class ingameAchunlockedScript : MonoBehaviour {

	// Index = achievement number.
	public Sprite[] achicons;
	public Image icon;
	public float showTime = 2f;

	int shown;

	// Shows the banner with the achievement's icon; it hides showTime after the last one shown.
	public void achUnlocked (int id) {
		icon.sprite = achicons [id];
		transform.parent.parent.gameObject.SetActive (true);
		transform.parent.gameObject.SetActive (true);
		gameObject.SetActive (true);
		shown++;
		int mine = shown;
		LeanTween.delayedCall (showTime, () => {
			if (mine == shown) {
				transform.parent.gameObject.SetActive (false);
			}
		});
	}
}
