using System.Collections.Generic;
using CompleteProject;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Does the scene's part: builds the objects the scripts find by path, with the game's own
/// components, and the prefabs they clone. There is no art; every object is blank.
/// </summary>
public class World
{
    public GameObject player, prefabs, room, enemy, bullet, coin, buff, chest, bossDoor;
    public PlayerHealth health;
    public GameOverManager gameOver;
    public nawplayer walkthrough;
    public sceneceManager scenes;
    public start entrance;
    public Transform menu;

    /// <summary>
    /// Builds the dungeon scene, then activates it as a scene load does and runs the first frame.
    /// </summary>
    public World()
    {
        Engine.Reset();
        Globe.hx.Clear();
        Globe.id = 1;
        TapDaqManager.inst = new TapDaqManager();
        PlayfabManager.playerId = "local-player";
        List<GameObject> roots = new List<GameObject>();
        prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);

        GameObject data = Root("DataManager", roots);
        data.AddComponent<DataManager>();
        Root("BackgroundMusic", roots).AddComponent<SourceManager>();
        GameObject camera = Root("Main Camera", roots);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        GameObject ui = Root("UI", roots);
        ui.AddComponent<UIManager>();
        menu = Make("MenuCanvas", ui.transform).transform;
        Transform panel = Make("Panel", menu).transform;
        Make("buy", panel).AddComponent<Button>();
        Make("skill3", panel);
        Make("grid", Make("jinengliebiao", panel).transform);
        Hide(Make("img_circle_bg", Make("Panel1", menu).transform).transform);
        Transform reward = Make("adreword", menu).transform;
        Transform ad = Make("ad", reward).transform;
        Make("count", ad).AddComponent<Text>();
        Make("Text", ad).AddComponent<Text>();
        Make("Bu", reward).AddComponent<Button>();
        Hide(reward);
        Transform boxImage = Make("boximage", Make("adpanel", menu).transform).transform;
        Make("look", boxImage).AddComponent<Button>();
        Make("back", boxImage).AddComponent<Button>();

        player = Root("Player", roots);
        player.tag = "Player";
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<NavMeshAgent>();
        Make("gunpoint", player.transform);
        Make("gunpoint_j", player.transform);
        Transform canvas = Make("Canvas", player.transform).transform;
        GameObject gun = Make("gun", player.transform);
        Engine.Fill(gun.AddComponent<PlayerShooting>());
        Make("flash", gun.transform);
        health = Engine.Fill(player.AddComponent<PlayerHealth>());
        Hide(health.tip, Make("tip", canvas).AddComponent<Text>());
        health.healthSlider.maxValue = 100;
        health.skill = Make("skill", prefabs.transform);
        health.skill.AddComponent<Image>();
        Make("Text", health.skill.transform).AddComponent<Text>();
        player.AddComponent<PlayerMovement>();

        bullet = Prefab("bullet", "boom", typeof(Rigidbody), typeof(SphereCollider));
        bullet.AddComponent<boom>().texiao = Make("effect", prefabs.transform);
        coin = Prefab("coin", "gold", typeof(goldMove), typeof(SphereCollider));
        buff = Prefab("buff", "buff", typeof(SphereCollider));
        buff.AddComponent<OntriggerPlayer>().type = ItemType.AttackCount15;
        GameObject enemyBullet = Prefab("enemyBullet", "enemyboom", typeof(enemyShoot1), typeof(SphereCollider));
        enemy = Enemy("enemy", "enemy", enemyBullet);
        GameObject boss = Enemy("boss", "boss", enemyBullet);
        bossDoor = Prefab("bossdoor", "Untagged", typeof(BoxCollider));
        Engine.Fill(bossDoor.AddComponent<chuansongdoor>());
        chest = Prefab("chest", "box", typeof(Animator), typeof(BoxCollider));
        chest.AddComponent<boxManager>().allbuff = new[] { coin, Prefab("gunpickup", "weapon") };
        room = Room(boss);

        GameObject gameRoot = Root("gameRoot", roots);
        Make("enemypoint", gameRoot.transform);
        Make("ShopManager", gameRoot.transform).AddComponent<shop>();
        GameObject guns = Make("gunmanager", gameRoot.transform);
        gunmanager gunManager = guns.AddComponent<gunmanager>();
        gunManager.guns = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            gunManager.guns[i] = Make("gun" + i, prefabs.transform);
        }
        gunManager.laser = Make("Eff-Bullet-J-01", prefabs.transform);
        gunManager.laser.AddComponent<CompleteProject.shoot>();
        BulletsPool pool = guns.AddComponent<BulletsPool>();
        pool.Bullests = bullet;
        pool.bullesCount = 20;
        scenes = Engine.Fill(Make("scenceMannager", gameRoot.transform).AddComponent<sceneceManager>());
        scenes.allscrnce = new[] { room };
        // Four kinds of enemy, all the same blank one.
        scenes.allenemy = new[] { enemy, enemy, enemy, enemy };
        // Room points 20 apart on a 5 x 5 grid; the start point comes first.
        List<Transform> points = new List<Transform>();
        for (int i = 0; i < 25; i++)
        {
            int x = new[] { 0, 1, -1, 0, 0, 1, 1, -1, -1, 2, -2, 0, 0, 2, 2, -2, -2, 1, -1, 1, -1, 2, 2, -2, -2 }[i];
            int z = new[] { 0, 0, 0, 1, -1, 1, -1, 1, -1, 0, 0, 2, -2, 1, -1, 1, -1, 2, 2, -2, -2, 2, -2, 2, -2 }[i];
            GameObject point = Make("point" + i, gameRoot.transform, "point");
            point.transform.position = new Vector3(20 * x, 0, 20 * z);
            points.Add(point.transform);
        }
        scenes.allPoints = points.ToArray();

        GameObject lobby = Root("lobby", roots);
        GameObject fire = Make("fire", lobby.transform);
        fire.AddComponent<BoxCollider>();
        GameObject hud = Make("HUDCanvas", ui.transform);
        gameOver = hud.AddComponent<GameOverManager>();
        gameOver.fire = fire;
        gameOver.point1 = points[0];
        Engine.Fill(gameOver);
        Hide(gameOver.overPanel.transform, gameOver.restartip, gameOver.adpanel);
        walkthrough = Make("newplayer", lobby.transform).AddComponent<nawplayer>();
        walkthrough.gamove = gameOver;
        walkthrough.player = player;
        walkthrough.fire = fire;
        Engine.Fill(walkthrough);

        GameObject dungeon = Root("dungeon", roots);
        entrance = Engine.Fill(Make("start", dungeon.transform).AddComponent<start>());
        Hide(entrance.heathUi);
        entrance.main = camera.GetComponent<Camera>();
        entrance.point1 = points[0];

        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
        Engine.Frame();
    }

    public static GameObject Make(string name, Transform parent, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        return go;
    }

    /// <summary>
    /// Hides what the scene holds hidden until the game shows it.
    /// </summary>
    public static void Hide(params Component[] shown)
    {
        foreach (Component c in shown)
        {
            c.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A scene root, held inactive until the whole scene is built.
    /// </summary>
    static GameObject Root(string name, List<GameObject> roots)
    {
        GameObject go = Make(name, null);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    GameObject Prefab(string name, string tag, params System.Type[] components)
    {
        GameObject go = Make(name, prefabs.transform, tag);
        foreach (System.Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    GameObject Enemy(string name, string tag, GameObject enemyBullet)
    {
        GameObject go = Prefab(name, tag, typeof(Animator), typeof(AudioSource), typeof(CapsuleCollider), typeof(Rigidbody), typeof(NavMeshAgent));
        Make("shootpoint", go.transform);
        EnemyHealth life = Engine.Fill(go.AddComponent<EnemyHealth>());
        life.bloom.maxValue = 100;
        // The drop table has 39 weights: the coin first, then buffs.
        for (int i = 0; i < 39; i++)
        {
            life.buff.Add(i == 0 ? coin : buff);
        }
        go.AddComponent<EnemyAttack>();
        enemyshoot gun = go.AddComponent<enemyshoot>();
        gun.Boom = enemyBullet;
        gun.enabled = false;
        return go;
    }

    /// <summary>
    /// A room: its door, enemy point, three spawn points and an exit that builds the next rooms.
    /// </summary>
    GameObject Room(GameObject boss)
    {
        GameObject go = Prefab("room", "floor", typeof(SphereCollider));
        go.layer = 14;
        Make("door", go.transform).SetActive(false);
        EnemyManager manager = go.AddComponent<EnemyManager>();
        manager.enemyPoint = Make("enemypoint", go.transform).transform;
        manager.allenemyCreatPoint = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            manager.allenemyCreatPoint[i] = Make("creatpoint" + i, go.transform).transform;
            manager.allenemyCreatPoint[i].localPosition = new Vector3(i, 0, 2);
        }
        manager.baoxiang = new[] { chest };
        manager.rate = new[] { "1" };
        manager.boss = new[] { boss };
        manager.bossdoor = bossDoor;
        Engine.Fill(manager);
        GameObject exit = Make("exit", Make("exits", go.transform).transform);
        exit.AddComponent<BoxCollider>();
        exit.AddComponent<collisionplayer>();
        return go;
    }
}
