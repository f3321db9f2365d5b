// Stand-in for the level manager library.
using UnityEngine;

namespace MadLevelManager {
public class MadSprite : MonoBehaviour {
    public System.Action<MadSprite> onMouseEnter, onMouseExit, onMouseDown, onTap;
    /// <summary>
    /// Sets the scale at once, ignoring time and ease, where the library tweens it.
    /// </summary>
    public void AnimScaleTo(Vector3 scale, float time, MadiTween.EaseType ease) { transform.localScale = scale; }
}

public class MadiTween { public enum EaseType { easeOutElastic } }

public static class MadLevelProfile {
    public static System.Collections.Hashtable saved = new();
    public static void Reset() { saved.Clear(); }
}

public static class MadLevel {
    public static string loadedLevelName;
    public static void LoadLevelByName(string levelName) { loadedLevelName = levelName; }
}

}
