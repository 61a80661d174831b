/*
 * Assembles the level-1 hierarchy from plain objects and hands each game script the references it
 * needs. It also keeps every made object on a public field, so a host or test can press its
 * buttons and read its state. Make creates one object under an optional parent, and Build calls it
 * in a fixed order, adding scripts to objects under the still inactive root.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code the objects that the FirstScene scene holds for level 1, with
/// empty objects for levels 2 to 7. The root stays inactive while it is filled in, so every Awake
/// sees its fields set, as when the engine loads a scene.
/// </summary>
public class FirstScene
{
    public GameObject root, canvases, pausePanel, objectivePanel, instructionImage;
    public GameObject[] levels = new GameObject[7];
    public GamePlayController controller;
    public Text objectiveText;
    public GameObject player, lights, rock1, rock2, arrow1, arrow2, roadSide, completePanel, failPanel1, failPanel2;
    public VehicleController vehicle;
    public InputManager inputManager;

    public static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var made = new GameObject(name);
        // A null parent gives a null transform here, which leaves the object at the top level.
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }

    public static FirstScene Build()
    {
        var scene = new FirstScene { root = Make("FirstScene", null, false) };
        var controller = scene.controller = scene.root.AddComponent<GamePlayController>();
        for (int i = 0; i < 7; i++)
            scene.levels[i] = Make("Level" + (i + 1), scene.root);
        // The controller gets the very array the scene keeps, so scene.levels shows which level
        // the controller switches on or off.
        controller.level = scene.levels;
        controller.canvases = scene.canvases = Make("Canvases", scene.root);
        Make("Controls0", scene.canvases, false);
        Make("Controls1", scene.canvases, false);
        controller.pausePanel = scene.pausePanel = Make("PausePanel", scene.root, false);
        controller.objectiveTextPanel = scene.objectivePanel = Make("ObjectivePanel", scene.root, false);
        controller.objectiveText = scene.objectiveText = Make("ObjectiveText", scene.objectivePanel).AddComponent<Text>();
        controller.instructionImage = scene.instructionImage = Make("InstructionImage", scene.root, false);

        var level1 = scene.levels[0];
        scene.player = Make("Dozer", level1);
        scene.player.tag = "player";
        // At 90° yaw the forward axis is world +x, which is why the driving tests read progress
        // from position.x.
        scene.player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        scene.player.AddComponent<Rigidbody>();
        scene.vehicle = scene.player.AddComponent<VehicleController>();
        var input = scene.player.AddComponent<CustomVehicleStandardInput>();
        input.car1Renderer = scene.player.AddComponent<MeshRenderer>();
        scene.player.AddComponent<GamePlayManager>();
        scene.lights = Make("ReverseLights", scene.player, false);

        scene.inputManager = Make("game", level1).AddComponent<InputManager>();
        // Eight slots with only slot 1 filled, the slot that the level-1 run drives.
        scene.inputManager.Cars = new CustomVehicleStandardInput[8];
        scene.inputManager.Cars[1] = input;
        scene.inputManager.lights = scene.lights;

        var follow = Make("StoneArrows", level1).AddComponent<StoneArrowFollow>();
        scene.rock1 = Make("Rock1", level1);
        scene.rock2 = Make("Rock2", level1);
        // Rock1 stays at Level1's origin, and Rock2 sits 12 along x and 5 along z from it.
        scene.rock2.transform.localPosition = new Vector3(12f, 0f, 5f);
        follow.stones = new[] { scene.rock1, scene.rock2 };
        follow.arrows = new[] { scene.arrow1 = Make("Arrow1", level1), scene.arrow2 = Make("Arrow2", level1) };
        follow.gamePlayController = controller;

        scene.roadSide = Make("RoadSide", level1);
        var drop = scene.roadSide.AddComponent<StoneDrop>();
        // The complete and fail panels hang from the root, not from Level1, and stay hidden until
        // StoneDrop shows one.
        drop.completeLevel = scene.completePanel = Make("CompletePanel", scene.root, false);
        drop.gameObjectFailLevelCanvas1 = scene.failPanel1 = Make("FailPanel1", scene.root, false);
        drop.gameObjectFailLevelCanvas2 = scene.failPanel2 = Make("FailPanel2", scene.root, false);

        // Each script's Start runs on the next PlayerLoop.Frame, not here, so callers run one
        // frame before reading the scene.
        scene.root.SetActive(true);
        return scene;
    }
}
