/*
 * xUnit tests drive the game scripts through the engine stub. Each test builds a fresh world by
 * inheriting Scene. A test then advances the world in 0.1 s Steps or sends messages directly. It
 * checks timer text, UI flags, positions, animator state and whether objects survive.
 */
using System.Linq;
using MadLevelManager;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class JobTests : Scene
{
    void Steps(int frames) => Enumerable.Range(0, frames).ToList().ForEach(_ => Engine.Step(0.1f));

    GameObject Hit(GameObject target)
    {
        // The clone is active even though the template is not, and it is returned so the caller
        // can test it with the implicit bool.
        var bullet = Object.Instantiate(ai.bullet, default, default);
        bullet.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
        return bullet;
    }

    [Fact]
    public void Countdown()
    {
        // 75.05 − 2 × 0.1 = 74.85 s, which is shown as 01:14 because the fraction is dropped.
        gm.timeleft = 75.05f;
        Steps(2);
        Equal("Time: 01:14", control.Timeremain.text);
    }

    [Fact]
    public void TimeRunsOut()
    {
        // 0.05 − 0.1 leaves −0.05, which shows failure. A further step neither reshows it nor
        // lowers the time again.
        gm.timeleft = 0.05f;
        Steps(1);
        True(gm.failure.activeSelf);
        gm.failure.SetActive(false);
        Steps(1);
        False(gm.failure.activeSelf);
        Equal(-0.05f, control.timeleft, 3);
    }

    [Theory]
    [InlineData(true, 11, false)]
    [InlineData(true, 10, true)]
    [InlineData(false, 11, true)]
    public void ExitCarButton(bool driving, float speed, bool shown)
    {
        gm.RCC.enabled = driving;
        // The button starts opposite to the expected value, so the step must set it: it is shown
        // only while driving at 10 or less.
        gm.ExitCar.enabled = driving != shown;
        driver.speed = speed;
        Steps(1);
        Equal(shown, gm.ExitCar.enabled);
    }

    [Fact]
    public void ParkingArrow()
    {
        // The first step hides the arrow. Once it is shown again, it points from the origin to the
        // spot at X = 1, so the normalised forward X is 1.
        Steps(1);
        False(control.arrow.activeSelf);
        control.arrow.SetActive(true);
        Steps(1);
        Equal(1, control.arrow.transform.forward.X);
    }

    [Theory]
    [InlineData("enemy", 6, false)]
    [InlineData("enemy", 5, true)]
    [InlineData("", 6, true)]
    public void RunOverEnemy(string tag, float speed, bool lives)
    {
        // The enemy should die only when tagged "enemy" and hit above speed 5, leaving a Death
        // object at its Z of 10.
        enemy.tag = tag;
        driver.speed = speed;
        car.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
        Equal(lives, (bool)enemy);
        NotEqual(lives, Engine.objects.Exists(o => o.name == "Death" && o.transform.position.Z == 10));
    }

    [Fact]
    public void EnemyIdlesOrChases()
    {
        // The enemy idles while the player drives and runs on foot. One step moves it 0.8, so 10 →
        // 9.2. A detect range of 5 then stops the run, and a destroyed player makes it idle.
        gm.RCC.enabled = true;
        Steps(1);
        True(ai.anim.bools["idle"]);
        gm.RCC.enabled = false;
        Steps(1);
        True(ai.anim.bools["run"]);
        Equal(9.2f, enemy.transform.position.Z, 3);
        ai.detect = 5;
        Steps(1);
        False(ai.anim.bools["run"]);
        ai.anim.bools.Clear();
        Object.Destroy(gm.Player);
        Steps(1);
        True(ai.anim.bools["idle"]);
    }

    [Fact]
    public void EnemyAttacks()
    {
        // At distance 1 the enemy attacks within 30 steps. Its one live bullet moves at −1000
        // along Z, and 15 steps later a different bullet is the only live one.
        enemy.transform.position.Z = 1;
        Steps(30);
        Equal("attack", ai.anim.state);
        var bullet = Single(Engine.objects, o => o.name == "Bullet" && o.activeSelf);
        Equal(-1000, bullet.GetComponent<Rigidbody>().velocity.Z);
        Steps(15);
        NotSame(bullet, Single(Engine.objects, o => o.name == "Bullet" && o.activeSelf));
    }

    [Fact]
    public void EnemyIsHit()
    {
        ai.damage();
        Equal("hit", ai.anim.state);
        Same(ai.hurt, enemy.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void Bullet()
    {
        // A bullet dies on hitting the car or the player, but only the player loses health: 1 −
        // 0.25 = 0.75.
        False(Hit(car));
        False(Hit(gm.Player));
        Equal(0.75f, man.health.fillAmount);
    }

    [Fact]
    public void PlayersHealth()
    {
        // Three hits leave 0.25 and the fourth reaches 0, which is when failure appears.
        Hit(gm.Player);
        Hit(gm.Player);
        Hit(gm.Player);
        False(gm.failure.activeSelf);
        Hit(gm.Player);
        True(gm.failure.activeSelf);
    }

    [Fact]
    public void ResetProfileButton()
    {
        new GameObject("Plain").AddComponent<ResetProfileScript>();
        var script = reset.GetComponent<ResetProfileScript>();
        script.resetOnRKey = false;
        // With resetOnRKey off, R loads nothing. Hover scales the sprite to 1.5 and leaving
        // restores 1. Every press below empties the saved profile, but only Reset() alone loads no
        // level. The last press clears Input.last so R counts as new.
        Input.held.Add(KeyCode.R);
        Steps(1);
        Null(MadLevel.loadedLevelName);
        reset.onMouseEnter(reset);
        Equal(1.5f, reset.transform.localScale.X);
        reset.onMouseExit(reset);
        Equal(1, reset.transform.localScale.X);
        script.resetOnRKey = true;
        System.Action<MadSprite> profile = _ => script.Reset();
        foreach (var press in new[] { profile, reset.onMouseDown, reset.onTap, _ => { Input.last.Clear(); Steps(1); } })
        {
            MadLevelProfile.saved["level"] = "won";
            MadLevel.loadedLevelName = null;
            press(reset);
            Empty(MadLevelProfile.saved);
            Equal(press == profile ? null : "Madlevel", MadLevel.loadedLevelName);
        }
    }
}
