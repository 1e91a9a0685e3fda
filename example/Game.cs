// The engine's part for the scripts in src/, played on the stand-in in stubs/UnityEngine: builds each scene in code
// when it is loaded, relays the player's typed input frame by frame and prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the game from standard input. Main builds scene 0 through Begin, then for each line runs
/// frames with Play and prints State after each line.
/// </summary>
public static class Game
{
    public static void Main()
    {
        // With the invariant culture, float.Parse reads "0.5" with a dot and State prints numbers
        // with a dot, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Begin();
        Console.WriteLine(State());
        // The loop stops at end of input, or once Application.Quit has set quitting.
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
        {
            try
            {
                Play(line);
            }
            catch (Exception e) when (e is FormatException or IndexOutOfRangeException)
            {
                // A bad number such as "h=x", or "mouse=3" with no y, throws before any frame
                // runs, so that line plays no frame; a menu click earlier in the same line has
                // already happened.
                Console.WriteLine("not understood: " + line);
            }
            Console.WriteLine(State());
        }
    }

    /// <summary>Starts in scene 0, the menu.</summary>
    public static void Begin()
    {
        // The builder must be set before the first Load, because Load calls it; later scene loads
        // made through SceneManager.LoadScene come back to Build too.
        Engine.build = Build;
        Engine.Load(0);
    }

    /// <summary>One line of input: `play` or `quit` clicks the menu's button; [FRAMES] [h=..] [v=..] [mouse=X,Y]
    /// [fire] [scroll=..] [key=N] hold for FRAMES frames, a scroll or key acting on the first.</summary>
    public static void Play(string line)
    {
        int frames = 1;
        // The axes and the button are reset on each line, so they hold only for that line's
        // frames; the mouse position keeps its last value, while Engine.Frame clears scroll and
        // key after each frame.
        Input.axes["Horizontal"] = Input.axes["Vertical"] = 0;
        Input.leftButton = false;
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] pair = word.Split('=');
            // A word with no '=' gives the word itself, so "3" reads as 3 in the default case;
            // "h=0.5" gives "0.5".
            string value = pair.Last();
            switch (pair[0])
            {
                // Clicks act at once, before any frame, on the first active Menu; in a level there
                // is none and nothing happens.
                case "play": Object.FindObjectOfType<Menu>()?.PlayGame(); break;
                case "quit": Object.FindObjectOfType<Menu>()?.QuitGame(); break;
                case "fire": Input.leftButton = true; break;
                case "h": Input.axes["Horizontal"] = float.Parse(value); break;
                case "v": Input.axes["Vertical"] = float.Parse(value); break;
                case "scroll": Input.axes["Mouse ScrollWheel"] = float.Parse(value); break;
                // key=2 gives Alpha1 + 1, which is Alpha2.
                case "key": Input.keyDown = KeyCode.Alpha1 + int.Parse(value) - 1; break;
                case "mouse":
                    float[] xy = value.Split(',').Select(float.Parse).ToArray();
                    Input.mousePosition = new Vector3(xy[0], xy[1], 0);
                    break;
                // Any other word must be a whole number: "3" runs three frames, a later count
                // replaces an earlier one, and 0 or less runs none.
                default: frames = int.Parse(word); break;
            }
        }
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    /// <summary>What the screen shows: the scene's index and each object of a level with its place and state.</summary>
    public static string State()
    {
        var state = new StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex);
        // Top-level objects plus weapons, which are children, so the Weapons holder and shotDir
        // are left out; prefabs are not in Engine.objects and never print.
        foreach (var o in Engine.objects.Where(o => o.transform.parent == null || o.GetComponent<WeaponF>() != null))
        {
            var p = o.transform.position;
            state.Append($"\n{o.name} at ({p.x:0.##}, {p.y:0.##})");
            foreach (var script in o.GetComponents<MonoBehaviour>())
                if (script.GetType().GetField("health") is { } health) state.Append(" health " + health.GetValue(script));
            if (o.GetComponent<WeaponF>() != null) state.Append($" turned {o.transform.rotation.eulerAngles.z:0.#}");
            // A Text's text is shown first, otherwise the sprite's material name, such as
            // "Sprites-Default".
            if ((o.GetComponent<Text>()?.text ?? o.GetComponent<SpriteRenderer>()?.material.name) is { } shown) state.Append(" " + shown);
            // Only the object's own flag is checked, so a child of a hidden parent is not marked.
            if (!o.activeSelf) state.Append(" hidden");
        }
        return state.ToString();
    }

    /// <summary>Scene 0 is the menu; scenes 1 and 2 are levels, built alike.</summary>
    static void Build(int index)
    {
        if (index == 0)
        {
            new GameObject("Menu").AddComponent<Menu>();
            return;
        }
        // Blank placeholders for the art that the project does not have.
        Resources.assets["EnemyBlink"] = new Material { name = "EnemyBlink" };
        Resources.assets["Explosion"] = Prefab("Explosion", "Untagged", 0);
        Resources.assets["Explosion1"] = Prefab("Explosion1", "Untagged", 0);

        var hero = new GameObject("Hero") { tag = "Hero" };
        hero.AddComponent<HeroC>().speed = 5;
        hero.AddComponent<HeroH>().health = 5;
        hero.AddComponent<Rigidbody2D>();
        hero.AddComponent<Collider2D>().radius = 0.5f;
        var holder = new GameObject("Weapons");
        // As a child of the hero, the holder and its weapons move and turn with it.
        holder.transform.SetParent(hero.transform);
        holder.AddComponent<WeaponSwitch>();
        var bullet = Prefab("Bullet", "Bull", 0.1f);
        bullet.AddComponent<Bullet>().speed = 10;
        foreach (var (name, startTime, radius) in new[] { ("Pistol", 0.5f, 0f), ("Rifle", 0.1f, 0.3f) })
        {
            var weapon = new GameObject(name);
            weapon.transform.SetParent(holder.transform);
            // The pistol has no collider; the rifle's has radius 0.3.
            if (radius > 0) weapon.AddComponent<Collider2D>().radius = radius;
            var gun = weapon.AddComponent<WeaponF>();
            (gun.bullet, gun.startTime) = (bullet, startTime);
            gun.shotDir = new GameObject("shotDir").transform;
            // Parenting comes first, so the position set next is kept in the weapon's frame: with
            // the hero at the origin, shotDir lies one unit along the weapon's own x axis.
            gun.shotDir.SetParent(weapon.transform);
            gun.shotDir.position = new Vector3(1, 0, 0);
        }

        var score = new GameObject("Score");
        score.AddComponent<Score>().scoreDisplay = score.AddComponent<Text>();
        var map = new GameObject("Map");
        map.transform.position = new Vector3(0, 6, 0);
        map.AddComponent<Map>().objects = new[] { Prefab("Room1", "Wall", 1), Prefab("Room2", "Wall", 1.5f), Prefab("Room3", "Wall", 2) };

        // The first argument is the resource key and the second the object's name: this enemy is
        // named "EnemyAll" and stored as "Enemy1".
        var chaser = Enemy("Enemy1", "EnemyAll");
        chaser.AddComponent<EnemyAll>().health = 3;
        chaser.AddComponent<EnemyFollow>().speed = 1;
        var runner = Enemy("Enemy2", "EnemySper");
        runner.AddComponent<EnemySper>().health = 2;
        runner.AddComponent<Follow2>().speed = 1.5f;
        runner.AddComponent<Hit>();
        var fighter = Enemy("Enemy3", "EnemyFigh");
        fighter.AddComponent<EnemyFigh>().health = 4;
        var ranged = fighter.AddComponent<EnemyFollowF>();
        (ranged.speed, ranged.stoppingDistance, ranged.retrdistanse, ranged.starttimeBtwshots) = (2, 5, 3, 2);
        ranged.projectile = Prefab("Projectile", "Untagged", 0.2f);
        ranged.projectile.AddComponent<Projectile>().speed = 4;
        var spider = Enemy("en", "EnemySpider");
        spider.AddComponent<EnemySpider>().health = 3;
        spider.AddComponent<Hit>();
        foreach (var (enemy, x, y) in new[] { (chaser, 8, 0), (runner, -8, 0), (fighter, 0, -8), (spider, 8, 8) })
            Object.Instantiate(enemy, new Vector3(x, y, 0), Quaternion.identity);
    }

    /// <summary>An object kept out of the scene, for Instantiate to copy.</summary>
    static GameObject Prefab(string name, string tag, float radius)
    {
        var prefab = new GameObject(name) { tag = tag };
        // The constructor puts every new object in the scene; taking it out keeps the prefab out
        // of frames, contacts and State, while components added to it later still attach.
        Engine.objects.Remove(prefab);
        if (radius > 0) prefab.AddComponent<Collider2D>().radius = radius;
        return prefab;
    }

    /// <summary>An enemy prefab, kept as the resource that its kind respawns from.</summary>
    static GameObject Enemy(string resource, string name)
    {
        var enemy = Prefab(name, "Enemy", 0.4f);
        enemy.AddComponent<SpriteRenderer>().material = new Material { name = "Sprites-Default" };
        Resources.assets[resource] = enemy;
        return enemy;
    }
}
