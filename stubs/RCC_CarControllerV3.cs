// Stand-in for the car controller asset: the host sets its speed in km/h.
public class RCC_CarControllerV3 : UnityEngine.MonoBehaviour { public float speed; }
