/*
 * These tests build each scene with a builder passed to Play.Scene, place objects with Thing, then
 * run frames and check positions and static flags. The player controllers are tested on five lanes
 * with a blocker cooldown, the camera follows two players and then backs off behind one, and a
 * Swap trigger makes a RotationModule turn around its target.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the classes from other versions of the game, which no scene of this program holds,
/// run on scenes of the tests' own.
/// </summary>
public class OtherVersionsTests
{
    /// <summary>
    /// Because objects are created inside the builder, they belong to the test scene.
    /// </summary>
    static GameObject Thing(string name, Vector3 position, string tag = "Untagged")
    {
        GameObject thing = new GameObject(name) { tag = tag };
        thing.transform.position = position;
        return thing;
    }

    /// <summary>
    /// Lanes 1 2 over 3 4 with lane 5 below; Player2_Col starts on lane 4 with Q/D/Z/S and Space,
    /// Player1_Col on lane 3 with the arrows and Keypad0.
    /// </summary>
    [Theory]
    [InlineData(typeof(PlayerController))]
    [InlineData(typeof(PlayerController2))]
    public void PlayerControllerMovesDropsABlockerAndEndsTheGame(Type controller)
    {
        // Index 0 stays empty, so each lane's number is its index.
        GameObject[] pistes = new GameObject[6];
        Play.Scene(() =>
        {
            Vector3[] places = { Vector3.zero, new Vector3(0, 1, -1), new Vector3(0, 1, 1), new Vector3(0, -1, -1), new Vector3(0, -1, 1), new Vector3(0, -3, 0) };
            for (int k = 1; k <= 5; k++)
            {
                pistes[k] = Thing("piste" + k, places[k]);
            }
            foreach ((string tag, int lane) in new[] { ("Player2_Col", 4), ("Player1_Col", 3) })
            {
                GameObject player = Thing(tag, places[lane], tag);
                player.AddComponent<BoxCollider>();
                player.AddComponent<Animator>();
                // The controller type is only known at run time, so AddComponent is built through
                // reflection. The result is dynamic so that either class's fields can be set by
                // name.
                dynamic control = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(controller).Invoke(player, null);
                (control.piste1, control.piste2, control.piste3, control.piste4, control.piste5) = (pistes[1], pistes[2], pistes[3], pistes[4], pistes[5]);
                control.pose = Engine.Prefab("Pose");
                control.explosion = Engine.Prefab("Explosion");
                control.speed = 100;
                control.temps_pose = 1;
            }
            Thing("GameController", Vector3.zero).AddComponent<GameController>();
        });
        Transform player2 = GameObject.FindGameObjectWithTag("Player2_Col").transform;
        Transform player1 = GameObject.FindGameObjectWithTag("Player1_Col").transform;
        // Z moves player 2 from lane 4 up to 2, and RightArrow moves player 1 from 3 to 4. At
        // speed 100, five frames are enough to arrive.
        Play.Frames(1, KeyCode.Z, KeyCode.RightArrow);
        Play.Frames(5);
        Assert.Equal(pistes[2].transform.position, player2.position);
        Assert.Equal(pistes[4].transform.position, player1.position);

        Play.Frames(1, KeyCode.Space);
        Play.Frames(1, KeyCode.Q);
        // Blocker lifetime is temps_pose 1. At 0.9 seconds it still stands and player 2 has not
        // moved. At 1.1 seconds it is gone, and the next Q moves player 2 to lane 1.
        Play.Seconds(0.9f);
        Assert.NotNull(GameObject.Find("Pose"));
        Assert.Equal(pistes[2].transform.position, player2.position);
        Play.Seconds(0.2f);
        Assert.Null(GameObject.Find("Pose"));
        Play.Frames(1, KeyCode.Q);
        Play.Frames(5);
        Assert.Equal(pistes[1].transform.position, player2.position);

        Assert.True(GameController.instance.gameIsRunning);
        Play.Frames(1, KeyCode.UpArrow);
        Play.Frames(5);
        Play.Frames(1, KeyCode.Space);
        Play.Frames(1, KeyCode.LeftArrow);
        Play.Frames(5);
        Assert.Null(GameObject.FindGameObjectWithTag("Player1_Col"));
        Assert.Null(GameObject.FindGameObjectWithTag("Player2_Col"));
        Assert.False(GameController.instance.gameIsRunning);
        // The blocker dropped just before the crash still goes when its cooldown ends.
        Assert.InRange(Play.Until(() => GameObject.Find("Pose") == null, 2), 0.8f, 1);
    }

    [Fact]
    public void CameraFollowsTheMidpointThenBacksOff()
    {
        CameraController follow = null;
        Play.Scene(() =>
        {
            Thing("GameController", Vector3.zero).AddComponent<GameController>();
            follow = Thing("Camera", new Vector3(-10, 0, 0)).AddComponent<CameraController>();
            follow.camera = follow.gameObject.AddComponent<Camera>();
            follow.player1 = Thing("Player1", new Vector3(0, 2, 4));
            follow.player2 = Thing("Player2", new Vector3(0, 4, -2));
            (follow.smooth, follow.speed, follow.recul) = (1, 10, 5);
        });
        // The players' midpoint is (0,3,1), and the camera keeps its x but takes the negated y and
        // z. With player 2 at (0,-2,2), the midpoint becomes (0,0,3), and smooth 1 reaches
        // (-10,0,-3) in one frame.
        Assert.Equal(new Vector3(-10, -3, -1), follow.transform.position);
        follow.player2.transform.position = new Vector3(0, -2, 2);
        Play.Frames(1);
        Assert.Equal(new Vector3(-10, 0, -3), follow.transform.position);

        CameraController.TwoPlayers = false;
        Play.Frames(6);
        // The target is x -10 backed off by recul 5, at distance √(25+9) = √34. At speed 10, six
        // frames of 1/60 second cover 1 unit.
        Assert.Equal(Math.Sqrt(34) - 1, (follow.transform.position - new Vector3(-15, 0, 0)).magnitude, 3);
        Play.Seconds(1);
        Assert.Equal(new Vector3(-15, 0, 0), follow.transform.position);
    }

    [Fact]
    public void SwapTurnsTheRotationModuleAroundItsTarget()
    {
        Transform module = null;
        Play.Scene(() =>
        {
            Thing("DifficultyControl", Vector3.zero).AddComponent<DifficultyControl>().enabled = false;
            Thing("Player", Vector3.zero).AddComponent<BoxCollider>();
            Thing("Swap", new Vector3(6, 0, 0)).AddComponent<BoxCollider>().gameObject.AddComponent<Swap>();
            RotationModule rotation = Thing("Track", new Vector3(0, 3, 0)).AddComponent<RotationModule>();
            rotation.target = Thing("Target", Vector3.zero).transform;
            rotation.rotationduration = 0.5f;
            module = rotation.transform;
        });
        // Static flags persist between tests in a run, so this one is cleared first.
        RotationModule2.rotation = false;
        Assert.Equal(new Vector3(0, 3, 0), module.position);
        Assert.True(Play.Until(() => GameObject.Find("Swap") == null, 1) > 0);
        Assert.True(RotationModule2.rotation);
        Assert.False(RotationModule.rotation);
        Play.Seconds(0.25f);
        // Halfway through the 0.5-second turn, about 45° of 90°, z is about -3·sin45° = -2.12.
        Assert.InRange(module.position.z, -2.5f, -1.8f);
        Play.Seconds(1);
        double turned = Math.Atan2(-module.position.z, module.position.y) * 180 / Math.PI;
        Assert.InRange(turned, 80, 95);
        Assert.Equal(3, module.position.magnitude, 3);
        // The module ends on a quarter turn at radius 3 with no rotation of its own.
        Assert.Equal(Vector3.zero, module.eulerAngles);
    }
}
