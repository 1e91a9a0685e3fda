using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Each test plays the example's scenes on the stand-in's frames, with input as a player types it.</summary>
public class GameTests
{
    static GameObject Level()
    {
        // Game.Begin comes first so that the two Play calls have a menu to act on.
        Game.Begin();
        Game.Play("play");
        Game.Play("1");
        // FindGameObjectWithTag matches only objects that are active in the hierarchy, so this is
        // null when no active hero exists.
        return GameObject.FindGameObjectWithTag("Hero");
    }

    /// <summary>
    /// Takes the first object with exactly this name, active or not, or null. Clones carry the
    /// "(Clone)" suffix that Instantiate appends.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    /// <summary>Plays frames with that input until the condition holds, ten seconds at most.</summary>
    static void Until(string input, Func<bool> condition)
    {
        // The condition is checked before every frame, so no frame plays if it already holds. At
        // 0.02 seconds a frame, 500 frames is the ten-second cap. Running out returns quietly, so
        // the next assertion is the one that fails.
        for (int frame = 0; frame < 500 && !condition(); frame++) Game.Play(input);
    }

    /// <summary>
    /// The Vector3 positions convert implicitly to Vector2, so z is dropped and only the plane
    /// distance counts.
    /// </summary>
    static float Distance(GameObject a, GameObject b) => Vector2.Distance(a.transform.position, b.transform.position);

    /// <summary>
    /// Single throws unless exactly one WeaponF object is active, so each call also asserts that
    /// only one weapon is selected.
    /// </summary>
    static string Selected() => Engine.objects.Single(o => o.GetComponent<WeaponF>() != null && o.activeSelf).name;

    /// <summary>
    /// GetComponent returns null when the object has no HeroH, so reading health would then throw.
    /// </summary>
    static int Health(GameObject hero) => hero.GetComponent<HeroH>().health;

    [Fact]
    public void HeroMovesAtItsSpeed()
    {
        var hero = Level();
        Game.Play("50 h=1 v=-1");
        Assert.Equal(4.9, hero.transform.position.x, 3);
        Assert.Equal(-4.9, hero.transform.position.y, 3);
    }

    [Fact]
    public void WeaponTurnsToTheMouseAndFiresThatWay()
    {
        Level();
        Game.Play("mouse=0,5 fire");
        // Camera.main returns the screen point unchanged, so the mouse stands at world 0,5. A z
        // angle of 90 degrees points along +y.
        Assert.Equal(90, Find("Pistol").transform.rotation.eulerAngles.z, 3);
        var bullet = Find("Bullet(Clone)");
        Assert.Equal(1, bullet.transform.position.y, 3);
        Game.Play("10");
        // After the ten frames the bullet has moved only along y, so it keeps the weapon's facing.
        Assert.Equal(0, bullet.transform.position.x, 3);
        Assert.Equal(3, bullet.transform.position.y, 3);
    }

    [Fact]
    public void WeaponFiresOnlyWhileTheButtonIsHeldAndNotBeforeStartTime()
    {
        Level();
        Game.Play("mouse=-10,10 24");
        // No bullet is cloned without fire, even with the mouse aimed.
        Assert.Null(Find("Bullet(Clone)"));
        Game.Play("fire 24");
        Assert.Single(Engine.objects, o => o.name == "Bullet(Clone)");
        Game.Play("fire 4");
        Assert.Equal(2, Engine.objects.Count(o => o.name == "Bullet(Clone)"));
    }

    [Fact]
    public void ScrollAndKeysSelectOneWeapon()
    {
        Level();
        Assert.Equal("Pistol", Selected());
        // The scroll axis and the key are cleared at the end of each frame, but the selection they
        // made stays.
        Game.Play("scroll=1");
        Assert.Equal("Rifle", Selected());
        Game.Play("key=1");
        Assert.Equal("Pistol", Selected());
    }

    [Fact]
    public void ScrollWrapsBothWaysAndAKeyForAMissingSlotDoesNothing()
    {
        Level();
        Game.Play("scroll=-1");
        Assert.Equal("Rifle", Selected());
        Game.Play("scroll=1");
        Assert.Equal("Pistol", Selected());
        Game.Play("key=2");
        Game.Play("key=3");
        Assert.Equal("Rifle", Selected());
    }

    [Fact]
    public void KilledEnemyExplodesScoresAndComesBackThreeSecondsLater()
    {
        Level();
        var enemy = Find("EnemyAll(Clone)");
        Until("key=2 mouse=10,0 fire", () => !enemy.activeSelf);
        var spot = enemy.transform.position;
        // The explosion clone is compared by exact position with the spot where the enemy was
        // deactivated.
        Assert.Equal(spot, Find("Explosion(Clone)").transform.position);
        // Engine.Frame sends a due Invoke while the object is still in Engine.objects, even if it
        // is inactive. The 1e-4 tolerance lets a three-second timer fire on the frame where the
        // summed 0.02 steps reach it, despite float rounding.
        Game.Play("145");
        Assert.Equal(1, Object.FindObjectOfType<Score>().score);
        // Before the timer falls due, only the deactivated enemy exists under this name.
        Assert.Single(Engine.objects, o => o.name == "EnemyAll(Clone)");
        Game.Play("5");
        var next = Engine.objects.Single(o => o.name == "EnemyAll(Clone)");
        Assert.NotSame(enemy, next);
        Assert.True(next.activeSelf);
        // A new clone replaces the old enemy within 0.1 of the spot.
        Assert.True(Vector2.Distance(spot, next.transform.position) < 0.1f);
    }

    [Fact]
    public void SurvivingHitBlinksFor007Seconds()
    {
        Level();
        var enemy = Find("EnemySper(Clone)");
        Until("mouse=-10,0 fire", () => enemy.GetComponent<EnemySper>().health < 2);
        Game.Play("2");
        Assert.Equal("EnemyBlink", enemy.GetComponent<SpriteRenderer>().material.name);
        Game.Play("1");
        Assert.Equal("Sprites-Default", enemy.GetComponent<SpriteRenderer>().material.name);
        Assert.Equal(1, enemy.GetComponent<EnemySper>().health);
        Assert.Equal(0, Object.FindObjectOfType<Score>().score);
    }

    [Fact]
    public void SpiderTakesOneHitABulletAndComesBackFromEn()
    {
        Level();
        var spider = Find("EnemySpider(Clone)");
        Until("key=2 mouse=8,8 fire", () => !spider.activeSelf);
        Assert.Equal(0, spider.GetComponent<EnemySpider>().health);
        // Explosion1 is the spider's own explosion clone and sits at the spider's position.
        Assert.Equal(spider.transform.position, Find("Explosion1(Clone)").transform.position);
        Game.Play("150");
        Assert.Equal(3, Engine.objects.Single(o => o.name == "EnemySpider(Clone)").GetComponent<EnemySpider>().health);
    }

    [Fact]
    public void SpiderIgnoresWhatIsNotABullet()
    {
        var hero = Level();
        var spider = Find("EnemySpider(Clone)");
        Until("h=1 v=1", () => Health(hero) < 5);
        // Being within 0.9 shows the hero reached the spider, yet its health and material are
        // unchanged.
        Assert.True(Distance(hero, spider) < 0.9f);
        Assert.Equal(3, spider.GetComponent<EnemySpider>().health);
        Assert.Equal("Sprites-Default", spider.GetComponent<SpriteRenderer>().material.name);
    }

    [Fact]
    public void ScoreTextCountsKills()
    {
        Level();
        var score = Object.FindObjectOfType<Score>();
        Assert.Equal("Score:0", score.scoreDisplay.text);
        var enemy = Find("EnemySper(Clone)");
        Until("key=2 mouse=-10,0 fire", () => !enemy.activeSelf);
        Game.Play("1");
        Assert.Equal("Score:1", score.scoreDisplay.text);
    }

    [Fact]
    public void EnemiesCloseInAndContactHurtsTheHero()
    {
        var hero = Level();
        var runner = Find("EnemySper(Clone)");
        var chaser = Find("EnemyAll(Clone)");
        // Contacts sends OnTriggerEnter2D only when a pair starts to overlap, so each loss of
        // health needs a new contact.
        Until("h=-1", () => Health(hero) < 5);
        Assert.True(Distance(hero, runner) < 0.9f);
        Assert.True(runner.transform.position.x > -7);
        Assert.True(chaser.transform.position.x < 8);
        Until("h=1", () => Health(hero) < 4);
        Assert.True(Distance(hero, chaser) < 0.9f);
        Assert.Equal(3, Health(hero));
        // A build index other than 0 shows the menu has not been loaded.
        Assert.NotEqual(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void RangedEnemyHoldsItsDistanceAndItsShotHurtsTheHero()
    {
        var hero = Level();
        var fighter = Find("EnemyFigh(Clone)");
        Game.Play("100");
        Assert.Equal(5, Distance(hero, fighter), 1);
        Until("", () => Find("Projectile(Clone)") != null);
        Until("", () => Health(hero) < 5);
        Game.Play("1");
        Assert.Equal(4, Health(hero));
        Assert.Null(Find("Projectile(Clone)"));
    }

    [Fact]
    public void RangedEnemyHoldsBacksOffAndShootsInAnyRange()
    {
        var hero = Level();
        var fighter = Find("EnemyFigh(Clone)");
        // Holding v=1 moves the hero away, and the fighter shoots even beyond its distance of 5.
        Until("v=1", () => Find("Projectile(Clone)") != null);
        Assert.NotNull(Find("Projectile(Clone)"));
        Assert.True(Distance(hero, fighter) > 5);
        Until("v=-1", () => Distance(hero, fighter) < 4);
        var held = fighter.transform.position;
        Game.Play("10");
        // Between 2.5 and 4 the fighter stays exactly still.
        Assert.Equal(held, fighter.transform.position);
        Until("v=-1", () => Distance(hero, fighter) < 2.5f);
        Game.Play("10");
        Assert.True(fighter.transform.position.y < held.y - 0.2f);
    }

    [Fact]
    public void ProjectileIsGoneAtAWallAndAtTheSpotItAimedFor()
    {
        var hero = Level();
        Game.Play("100 v=1");
        Until("", () => Find("Projectile(Clone)") != null);
        Until("", () => Find("Projectile(Clone)") == null);
        Assert.Equal(5, Health(hero));
        hero = Level();
        // This sets the projectile's speed on the fighter's projectile field. The clones fired
        // afterwards are copied from that object, and the copies keep the changed value.
        Find("EnemyFigh(Clone)").GetComponent<EnemyFollowF>().projectile.GetComponent<Projectile>().speed = 100;
        Until("", () => Find("Projectile(Clone)") != null);
        Game.Play("5");
        Assert.Null(Find("Projectile(Clone)"));
        Assert.Equal(5, Health(hero));
    }

    [Fact]
    public void EnemyTouchingAWeaponWithAColliderLosesOneHealthAndTheWeaponIsGone()
    {
        Level();
        var chaser = Find("EnemyAll(Clone)");
        // When the frame ends, Engine.Frame calls SetParent(null) on every gone object. That takes
        // the rifle out of its parent's children, so childCount falls to 1.
        Until("key=2 h=1", () => Find("Rifle") == null);
        Assert.Equal(2, chaser.GetComponent<EnemyAll>().health);
        Assert.Equal(1, Find("Weapons").transform.childCount);
    }

    [Fact]
    public void BulletPassesOtherThingsAndIsGoneAtAWallOrAnEnemy()
    {
        Level();
        Game.Play("mouse=0,5 fire");
        Game.Play("40");
        Assert.Null(Find("Bullet(Clone)"));
        var fighter = Find("EnemyFigh(Clone)");
        Until("mouse=0,-5", () => Find("Projectile(Clone)") != null);
        Game.Play("fire");
        Game.Play("30");
        // The fighter's projectile did not stop the bullet, and the fighter still has its 3
        // health.
        Assert.Equal(3, fighter.GetComponent<EnemyFigh>().health);
        Assert.Null(Find("Bullet(Clone)"));
        Level();
        foreach (var (name, aim) in new[] { ("EnemySper", "-10,0"), ("EnemyFigh", "0,-10"), ("EnemyAll", "10,0"), ("EnemySpider", "10,10") })
        {
            var enemy = Find(name + "(Clone)");
            Until("key=2 fire mouse=" + aim, () => !enemy.activeSelf);
        }
        // FindGameObjectWithTag looks only at active objects, so deactivated enemies do not count.
        Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
        // Instantiate appends each new clone to Engine.objects, so Last picks the bullet fired
        // most recently.
        var bullet = Engine.objects.Last(o => o.name == "Bullet(Clone)");
        var from = bullet.transform.position;
        Game.Play("5");
        Assert.Equal(1, Vector2.Distance(from, bullet.transform.position), 3);
    }

    [Fact]
    public void HeroDeathLoadsTheMenu()
    {
        Level();
        // GetActiveScene reads Engine.scene, which changes only when Engine.Frame loads a
        // requested scene at the end of a frame.
        Until("", () => SceneManager.GetActiveScene().buildIndex == 0);
        Assert.NotNull(Object.FindObjectOfType<Menu>());
        Assert.Null(GameObject.FindGameObjectWithTag("Hero"));
    }

    [Fact]
    public void MapPlacesOneRandomRoomAtItsPosition()
    {
        // Select is lazy, so the thirty Level calls and their assertions run while Distinct
        // enumerates the sequence in the final assertion.
        var rooms = Enumerable.Range(0, 30).Select(_ =>
        {
            Level();
            var room = Assert.Single(Engine.objects, o => o.tag == "Wall");
            // Exactly one object tagged Wall exists per level, and it sits on the Map object.
            Assert.Equal(Find("Map").transform.position, room.transform.position);
            return room.name;
        });
        // Random.Range excludes its maximum, and across thirty runs all three rooms are expected
        // to appear.
        Assert.Equal(new[] { "Room1(Clone)", "Room2(Clone)", "Room3(Clone)" }, rooms.Distinct().Order());
    }

    [Fact]
    public void MenuPlaysEitherLevelOrQuits()
    {
        var levels = Enumerable.Range(0, 20).Select(_ =>
        {
            Level();
            return SceneManager.GetActiveScene().buildIndex;
        });
        Assert.Equal(new[] { 1, 2 }, levels.Distinct().Order());
        Game.Begin();
        var log = new StringWriter();
        // SetOut redirects the process-wide console, so Debug.Log and the messages Send logs from
        // thrown exceptions all land in this writer.
        Console.SetOut(log);
        Game.Play("quit");
        // Trim removes the line break that Console.WriteLine adds, so "Quit" must be the only
        // thing logged.
        Assert.Equal("Quit", log.ToString().Trim());
        Assert.True(Application.quitting);
    }
}
