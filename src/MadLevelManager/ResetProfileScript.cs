using UnityEngine;

namespace MadLevelManager {
/// A script which resets MadLevelProfile.
public class ResetProfileScript : MonoBehaviour {
    // If true then reset will happen on R key.
    public bool resetOnRKey = false;

    void Start() {
        MadSprite sprite = GetComponent<MadSprite>();
        if (sprite != null) {
            // sets up sprite on mouse over / exit to make button feel "alive"
            sprite.onMouseEnter += delegate(MadSprite s) {
                sprite.AnimScaleTo(Vector3.one * 1.5f, 1f, MadiTween.EaseType.easeOutElastic);
            };

            sprite.onMouseExit += delegate(MadSprite s) {
                sprite.AnimScaleTo(Vector3.one, 1f, MadiTween.EaseType.easeOutElastic);
            };

            // onTap is overwritten with this handler, replacing any earlier one, while onMouseDown
            // gets it added.
            sprite.onMouseDown += sprite.onTap = (delegate(MadSprite s) {
                MadLevelProfile.Reset();
                MadLevel.LoadLevelByName("Madlevel");
            });
        }
    }
    
    void Update() {
        if (resetOnRKey && Input.GetKeyDown(KeyCode.R)) {
            MadLevelProfile.Reset();
            MadLevel.LoadLevelByName("Madlevel");
        }
    }

    /// Resets MadLevelProfile.
    public void Reset() {
        MadLevelProfile.Reset();
    }
}

}
