/*
 * Runs a scripted playthrough on the engine stub, one 0.1 s step per frame. The player is on foot
 * for frames 1–30 and drives after that, at speed 30 until frame 60 and then at 5. Any live bullet
 * is made to hit the player, and at frame 45 the car runs into the enemy. State is printed every
 * ten frames until the failure panel shows. A final R press then shows which level the reset
 * button loaded.
 */
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

var scene = new Scene();
var gm = scene.gm;
for (var frame = 1; !gm.failure.activeSelf; frame++)
{
    // An enabled RCC canvas marks the player as driving; the tests expect the enemy to idle then
    // and chase otherwise.
    gm.RCC.enabled = frame > 30;
    scene.driver.speed = frame > 60 ? 5 : frame > 30 ? 30 : 0;
    Engine.Step(0.1f);
    // Each active bullet hits the player at once, taking a quarter of the health bar, so four hits
    // end the run.
    Engine.objects.Find(o => o.name == "Bullet" && o.activeSelf)?.SendMessage("OnCollisionEnter", new Collision { gameObject = gm.Player });
    if (frame == 45)
    {
        // At speed 30 and with the "enemy" tag, the tests expect this trigger to kill the enemy,
        // so later lines print False for it.
        scene.car.SendMessage("OnTriggerEnter", scene.enemy.GetComponent<Collider>());
    }
    if (frame % 10 == 0 || gm.failure.activeSelf)
    {
        System.Console.WriteLine($"{scene.control.Timeremain.text}, exit car {gm.ExitCar.enabled}, health {scene.man.health.fillAmount}, enemy {(bool)scene.enemy}, failure {gm.failure.activeSelf}");
    }
}
// R was not held during the last step, so GetKeyDown sees a fresh press in the next step.
Input.held.Add(KeyCode.R);
Engine.Step(0.1f);
System.Console.WriteLine("Level loaded: " + MadLevel.loadedLevelName);

public class Scene
{
    public GameManager gm;
    public GameObject car, enemy;
    public ManController man;
    public MadSprite reset;
    public RCC_CarControllerV3 driver;
    public CarControl control;
    public EnemyAI ai;

    public Scene()
    {
        // Engine.objects is static, so it is emptied first; JobTests inherits Scene and gets a
        // fresh world for each test.
        Engine.objects.Clear();
        gm = new GameObject("GameManager").AddComponent<GameManager>();
        gm.Levels = new[] { new GameObject("Level 1") };
        // From the origin this spot lies along +X, which is where the tests expect the arrow to
        // point.
        var spot = new GameObject("Parking spot");
        spot.transform.position.X = 1;
        gm.Levels[0].transform.children.Add(spot.transform);
        gm.timeleft = 10;
        gm.RCC = new GameObject("RCC Canvas").AddComponent<Canvas>();
        gm.RCC.enabled = false;
        gm.ExitCar = new GameObject("Exit car").AddComponent<Image>();
        gm.failure = new GameObject("Failure panel") { activeSelf = false };

        gm.Player = new GameObject("Player") { tag = "Player" };
        man = gm.Player.AddComponent<ManController>();
        man.gm = gm;
        man.health = new GameObject("Health bar").AddComponent<Image>();

        car = new GameObject("Car");
        driver = car.AddComponent<RCC_CarControllerV3>();
        control = car.AddComponent<CarControl>();
        control.gm = gm;
        control.decreasetime = true;
        control.Timeremain = new GameObject("Time").AddComponent<Text>();
        control.arrow = new GameObject("Arrow");
        control.arrow.AddComponent<lookAt>();

        // The template stays inactive, so neither Step nor the loop's Find touches it; only its
        // active clones fly.
        var bullet = new GameObject("Bullet") { activeSelf = false };
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Destroy>().destroytime = 3;

        enemy = new GameObject("Enemy") { tag = "enemy" };
        enemy.transform.position.Z = 10;
        enemy.AddComponent<Collider>();
        enemy.AddComponent<AudioSource>();
        ai = enemy.AddComponent<EnemyAI>();
        ai.gm = gm;
        ai.anim = enemy.AddComponent<Animator>();
        ai.detect = 20;
        ai.bullet = bullet;
        ai.death = new GameObject("Death") { activeSelf = false };
        ai.attackpnt = enemy.transform;
        ai.shot = new AudioClip();
        ai.hurt = new AudioClip();

        reset = new GameObject("Reset").AddComponent<MadSprite>();
        reset.gameObject.AddComponent<ResetProfileScript>().resetOnRKey = true;
    }
}
