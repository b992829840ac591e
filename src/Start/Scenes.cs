using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene of the build in code: its objects with their components and inspector fields.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Items spawn at this x and scroll toward the players, who stand at x = 0.
    /// </summary>
    const float spawnX = 60;
    const float ringRadius = 3;
    /// <summary>
    /// The probe target's collider sits this far out of the ring, where only the Probe meets it.
    /// </summary>
    static readonly Vector3 probeCenter = new Vector3(0, 20, 0);

    public static void Register()
    {
        Engine.builders[0] = Menu;
        Engine.builders[1] = () => Game();
        Engine.builders[2] = HighScores;
        Engine.builders[3] = Demo;
    }

    static void Menu()
    {
        Add<SceneController>("SceneController");
    }

    static void HighScores()
    {
        Add<HighScoreLayout>("HighScoreLayout").backGround = Ui<Image>("BackGround");
    }

    /// <summary>
    /// Lane k stands 60k - 150 degrees round the x axis, the angle CouleurPiste reads back.
    /// </summary>
    static Vector3 Lane(int k, float x)
    {
        double angle = (60 * k - 150) * Math.PI / 180;
        return new Vector3(x, -ringRadius * (float)Math.Cos(angle), ringRadius * (float)Math.Sin(angle));
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static T Ui<T>(string name) where T : Component, new()
    {
        return new GameObject(name, typeof(RectTransform)).AddComponent<T>();
    }

    static GameObject Item<T>(string name, string tag) where T : ObjectController, new()
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent<BoxCollider>();
        T item = prefab.AddComponent<T>();
        item.VFX = Engine.Prefab(name + " VFX");
        item.soundEF = new AudioClip();
        return prefab;
    }

    static SaiyajinController Player(string tag, int lane, GameObject explosion)
    {
        GameObject player = new GameObject(tag) { tag = tag };
        player.transform.position = Lane(lane, 0);
        player.transform.rotation = Quaternion.Euler(0, 270, 60 * lane - 150);
        player.AddComponent<BoxCollider>().size = new Vector3(3, 1, 1);
        player.AddComponent<Animator>();
        player.AddComponent<SkinnedMeshRenderer>();
        SaiyajinController controller = player.AddComponent<SaiyajinController>();
        controller.explosion = explosion;
        controller.playerWeapon = new GameObject(tag + " weapon");
        controller.playerWeapon.SetActive(false);
        controller.sauter = new AudioClip();
        controller.collisionPlayerSFX = new AudioClip();
        return controller;
    }

    static GameController Game()
    {
        GameObject explosion = Engine.Prefab("Explosion");
        SaiyajinController player1 = Player("Player1_Col", 4, explosion);
        SaiyajinController player2 = Player("Player2_Col", 3, explosion);
        player1.otherPlayer = player2;
        player2.otherPlayer = player1;

        GameController game = Add<GameController>("GameController");
        Add<DifficultyControl>("DifficultyControl");
        Add<Score>("Score");
        Add<GenerateurModel>("GenerateurModel");
        Add<HighScoreControler>("HighScoreControler");
        Add<MonsterReborn>("MonsterReborn");

        GameObject[] pistes = new GameObject[GenerateurModel.nbPiste];
        for (int k = 0; k < pistes.Length; k++)
        {
            pistes[k] = new GameObject("piste" + k);
            pistes[k].transform.position = Lane(k, spawnX);
            pistes[k].AddComponent<Renderer>();
            CouleurPiste couleur = pistes[k].AddComponent<CouleurPiste>();
            couleur.numpiste = k;
            couleur.player1 = player1.gameObject;
            couleur.player2 = player2.gameObject;
            couleur.colorStart = new Color(0.5f, 0.5f, 0.5f, 1);
            couleur.colorplayer1 = Color.yellow;
            couleur.colorplayer2 = Color.blue;
        }

        Generateur generateur = Add<Generateur>("Generateur");
        generateur.piste0 = pistes[0];
        generateur.piste1 = pistes[1];
        generateur.piste2 = pistes[2];
        generateur.piste3 = pistes[3];
        generateur.piste4 = pistes[4];
        generateur.piste5 = pistes[5];
        generateur.bonus = Item<BonBon>("BonBon", "Pickups");
        generateur.superBonus = Item<SuperBonBon>("SuperBonBon", "Pickups");
        generateur.block = Item<Obstacles>("Wall", "Obstacle_Col");
        generateur.boostObj = Item<Boost>("Boost", "Pickups");
        generateur.challengeObj = Item<Challenge>("Challenge", "Pickups");
        generateur.challengeObj.GetComponent<Challenge>().pickup = generateur.bonus;
        generateur.challengeObj.GetComponent<Challenge>().wall = generateur.block;
        generateur.probeTarget = Item<ObjectController>("ProbeTarget", "Untagged");
        generateur.probeTarget.GetComponent<BoxCollider>().center = probeCenter;

        GenerateurPlots plots = Add<GenerateurPlots>("GenerateurPlots");
        plots.transform.position = new Vector3(spawnX, 0, -2 * ringRadius);
        plots.piste0 = pistes[0];
        plots.plot = Engine.Prefab("Plot");
        plots.plot.AddComponent<Plots>();

        SaiyajinOverlay overlay = Add<SaiyajinOverlay>("SaiyajinOverlay");
        overlay.player1 = player1;
        overlay.player2 = player2;
        overlay.player1KiBarFillImg = Ui<Image>("KiBar1").gameObject;
        overlay.player2KiBarFillImg = Ui<Image>("KiBar2").gameObject;
        overlay.player1ScoreGui = Ui<Text>("Score1");
        overlay.player2ScoreGui = Ui<Text>("Score2");
        overlay.nextHighScore = Ui<Text>("NextHighScore");
        overlay.messageZone = Ui<Text>("MessageZone");

        OverlayController weapons = Add<OverlayController>("OverlayController");
        weapons.player1 = player1;
        weapons.player2 = player2;
        weapons.WeaponIcon = Ui<Image>("WeaponIcon1");
        weapons.WeaponIcon2 = Ui<Image>("WeaponIcon2");

        Cameracontroller6piste camera = Add<Cameracontroller6piste>("Main Camera");
        camera.gameObject.AddComponent<Camera>();
        camera.transform.position = new Vector3(-10, 0, 0);
        camera.transform.rotation = Quaternion.Euler(0, 90, 0);
        camera.timeshake = 0.3f;
        Add<BackGroundController>("BackGround");
        Add<RotationFond>("Fond").speed = 5;
        Add<GameLightController>("Light");
        return game;
    }

    /// <summary>
    /// The game played by the AutoPilot: the Probe, half a row ahead of the players, meets each
    /// row's probe target and has the players take that row's lanes.
    /// </summary>
    static void Demo()
    {
        Game().demoIsRunning = true;
        AutoPilot autoPilot = Add<AutoPilot>("AutoPilot");
        autoPilot.player = GameObject.FindGameObjectWithTag("Player1_Col");
        autoPilot.player2 = GameObject.FindGameObjectWithTag("Player2_Col");
        Probe probe = Add<Probe>("Probe");
        probe.receiver = autoPilot;
        probe.transform.position = Lane(0, 16) + probeCenter;
        probe.gameObject.AddComponent<BoxCollider>().size = new Vector3(3, 1, 1);
    }
}
