// Stand-in for the engine's UI and the namespaces CarControl names.
namespace UnityEngine.EventSystems { }
namespace UnityEngine.SceneManagement { }

namespace UnityEngine.UI
{
    public class Image : Behaviour { public float fillAmount = 1; }
    public class Text : Behaviour { public string text; }
}
