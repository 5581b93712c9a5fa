// Builds the game's scenes in code, as the scene files would hold them, wiring every inspector field.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Scenes
{
    /// <summary>
    /// Name of the scene Player.Start loads first.
    /// </summary>
    public const string First = "Version";

    public static void Build(string scene)
    {
        if (scene == First)
        {
            var version = Add<GetVersion>("GetVersion", Obj("Canvas"));
            Wire(version, "versionTx", "-win");
            // newVersionTx, improvementsTx and the hidden continueBt go under win rather than
            // under GetVersion, so hiding win hides them all.
            Wire(version, version.win, "newVersionTx", "improvementsTx", "-continueBt");
        }
        else if (scene == "Menu")
        {
            var canvas = Obj("Canvas");
            canvas.AddComponent<CanvasScaler>();
            canvas.AddComponent<AjusteCanvas>();
            Add<ChangeLang>("ChangeLang", canvas);
            Wire(Add<VideoTutorial>("VideoTutorial", canvas), "Win", "-backBt", "video");
            var license = Add<LicenseManager>("LicenseManager", canvas);
            Wire(license, "-startWin", "-ventana", "-noLicence", "upgradeBt");
            // key lives under startWin and message under ventana, so each shows only while its
            // window is active.
            Wire(license, license.startWin, "key");
            Wire(license, license.ventana, "message");
            Wire(Add<LicenseMini>("LicenseMini", canvas), "-noLicence");
        }
        else if (scene == "United")
        {
            var ui = Add<UIManager>("UIManager");
            Wire(ui, "intro", "register", "memory", "evento", "title", "menuParticles");
            Wire(ui, ui.register, "nameField", "ageField");
            // Many gives evento five hidden children, eventSteps0 to eventSteps4. The loop then
            // hangs ageEvent on the first, contextEvent on the second, and so on.
            ui.eventSteps = Many(ui.evento, "eventSteps", 5);
            string[] steps = { "ageEvent", "contextEvent", "peopleEvent", "feelingEvent", "messageEvent" };
            for (int i = 0; i < steps.Length; i++)
                Wire(ui, ui.eventSteps[i], steps[i]);

            var marker = Add<Evento>("Evento");
            Wire(marker, "age", "context", "people", "feeling", "message");
            var look = marker.gameObject.AddComponent<LookAtCam>();
            look.small = 1f;
            look.large = 1.5f;
            // Once out of Engine.Objects, the marker and its children get no Awake or frames and
            // cannot be found, like a prefab asset; copies made by Instantiate join the scene.
            Engine.Prefab(marker.gameObject);
            Add<GameManager>("GameManager").evento = marker.gameObject;

            var player = Obj("Player");
            player.AddComponent<NavMeshAgent>().speed = 1f;
            var character = player.AddComponent<Character>();
            Wire(character, Obj("Path"), "startPoint", "endPoint");
            character.endPoint.position = new Vector3(0, 0, 40);
            character.ages = Many(player, "ages", 3);
            character.ages[0].SetActive(true);
            var bubbles = player.AddComponent<Bubbles>();
            Wire(bubbles, "-bubble", "-darkBubble", "collider");
            Wire(bubbles, bubbles.darkBubble, "names");
            Wire(bubbles, bubbles.bubble, "message");

            var cam = Add<Cam>("Cam");
            Wire(cam, "cam");
            // Ten units back equals Cam's default dis of 10. With distancing set, the first frame
            // therefore lands on -10 and clears the flag.
            cam.cam.transform.localPosition = new Vector3(0, 3, -10);
            var canvas = Add<CanvasMovement>("CanvasMovement");
            canvas.player = player;
            // Two hidden windows; windows0 is then shown as the main one that Back returns to.
            canvas.windows = Many(canvas.gameObject, "windows", 2);
            canvas.windows[0].SetActive(true);
            var manager = Add<BubblesManager>("BubblesManager");
            Wire(manager, "-bubblePanel");
            Wire(manager, manager.bubblePanel, "namesInput", "messageInput", "nameSi", "-nameNo", "msgSi", "-msgNo");
            var guide = Add<guia>("guia");
            guide.intro = Many(guide.gameObject, "intro", 3);
            Wire(guide, "-winIntro");
        }
    }

    static GameObject Obj(string name, GameObject parent = null)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        return g;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    static void Wire(Component c, params string[] fields) => Wire(c, c.gameObject, fields);

    // Each field gets a child object named after it; a leading '-' makes it start hidden.
    static void Wire(Component c, GameObject parent, params string[] fields)
    {
        foreach (string spec in fields)
        {
            // Each spec, after its dashes are trimmed, must name a public field of c's type, since
            // GetField without flags finds only public ones.
            var field = c.GetType().GetField(spec.TrimStart('-'));
            var g = Obj(field.Name, parent);
            // Hidden children stay in Engine.Objects, so Find reaches them, but Wake and Frame
            // skip them until they are shown.
            g.SetActive(spec[0] != '-');
            var type = field.FieldType;
            // A GameObject field gets the child, a Transform field gets its transform, and any
            // other type gets a new component of that type added to the child.
            field.SetValue(c, type == typeof(GameObject) ? g : type == typeof(Transform) ? g.transform : g.AddComponent(type));
        }
    }

    // Hidden children named name0, name1, ...
    static GameObject[] Many(GameObject parent, string name, int count)
    {
        var all = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            all[i] = Obj(name + i, parent);
            all[i].SetActive(false);
        }
        return all;
    }
}
