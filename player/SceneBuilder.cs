/*
 * Builds a fresh game world for each boot. It resets the engine loop and the game's static state,
 * points persistent data at the given folder, fixes the random seed, registers every resource the
 * scripts load by path, and registers a builder for each scene before loading the start one. The
 * scene builders create objects inactive, fill their serialized fields with empty defaults through
 * Fill, overlay values from the scene JSON, and only then activate them. Screen and widget prefabs
 * are generated from the components' own fields: BuildFields makes one named child per
 * object-typed field, and Widget adds the component, button parts and, for game types, its own
 * fields in turn. PrefabFetcher groups are filled by reflection, with one factory each for
 * particles, enemies, collectibles and glory kills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Does the Unity player's part of loading scenes: registers the start scene and "GameScene" with the
    /// engine stand-in, the resources the scripts load by path, and builds blank placeholder prefabs that
    /// hold just the components and children the scripts look up. Tests boot through here too.
    /// </summary>
    public static class SceneBuilder
    {
        public const string StartScene = "StartScene";
        public const string GameScene = "GameScene";

        /// <summary>
        /// The game's assembly is scanned for static events and for screen types, and Widget checks
        /// it to decide which components get their own fields built.
        /// </summary>
        static readonly Assembly Game = typeof(GameController).Assembly;

        /// <summary>Folder of the scene values (player/scene/*.json, copied next to the assembly).</summary>
        public static string SceneDataFolder
        {
            // AppContext.BaseDirectory is the folder of the running build, so the JSON files must
            // be copied beside the output, or SceneObject's read throws.
            get { return Path.Combine(AppContext.BaseDirectory, "scene"); }
        }

        /// <summary>A clean world: data folder, resources, both scenes registered, the start scene loaded.</summary>
        public static void Boot(string dataDir)
        {
            EngineLoop.Reset();
            // Static state is cleared before anything is built, so objects of the new world
            // subscribe to events that hold no listeners from a previous boot.
            ForgetStaticState();
            Directory.CreateDirectory(dataDir);
            Application.SetPersistentDataPath(dataDir);
            // A fixed seed makes each boot produce the same random sequence, so runs and tests
            // repeat exactly.
            UnityEngine.Random.InitState(1);
            // Resources are registered before any scene loads, so anything a scene script loads by
            // path during its first frames is already present.
            RegisterResources();
            SceneManager.RegisterScene(StartScene, BuildStartScene);
            SceneManager.RegisterScene(GameScene, BuildGameScene);
            SceneManager.LoadScene(StartScene);
        }

        // A boot stands for a new process: the game's static events forget the last world's listeners, and the
        // cached save and the loaded pre-game powers are read again.
        static void ForgetStaticState()
        {
            // These field names must match the game's private fields: GetField returns null for an
            // unknown name, and the SetValue call then throws a NullReferenceException.
            typeof(GameData).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // The powers are reset to a new empty list, not to null.
            typeof(LoadOutManager).GetField("loadedPowers", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new List<string>());
            foreach (Type type in Game.GetTypes())
            {
                // Open generic type definitions are skipped, because reflection cannot read or set
                // static fields on a type that has no type arguments.
                foreach (EventInfo e in type.IsGenericTypeDefinition ? new EventInfo[0] : type.GetEvents(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // A field-like static event is backed by a private static field of the same
                    // name, and setting it to null drops every subscriber; events with explicit
                    // add and remove have no such field, so the lookup returns null and they are
                    // left as they are.
                    FieldInfo field = type.GetField(e.Name, BindingFlags.Static | BindingFlags.NonPublic);
                    if (field != null)
                    {
                        field.SetValue(null, null);
                    }
                }
            }
        }

        #region Scenes

        static void BuildStartScene()
        {
            GameObject root = new GameObject("StartGameViewController");
            // The root stays inactive while its components are added and its fields built, so the
            // screen is woken only once its references are all set.
            root.SetActive(false);
            root.AddComponent<Canvas>();
            StartGameViewController start = root.AddComponent<StartGameViewController>();
            BuildFields(root, start);
            root.SetActive(true);
        }

        static void BuildGameScene()
        {
            // Scene objects are built inactive, filled with their inspector values, then woken together.
            List<GameObject> roots = new List<GameObject>();

            // The last argument tells whether scene/<name>.json exists to overlay inspector
            // values; the order of these calls is the order in which the objects are activated at
            // the end.
            SceneObject<GameVariables>(roots, "GameVariables", true);
            SceneObject<Debugging>(roots, "Debugging", true);
            SceneObject<CurvedWorldSettings>(roots, "CurvedWorldSettings", true);
            SceneObject<QualitySettingsManager>(roots, "QualitySettingsManager", true);
            SceneObject<PowerUpController>(roots, "PowerUpController", false);
            SoundEffectsManager sound = SceneObject<SoundEffectsManager>(roots, "SoundEffectsManager", true);
            // The audio references are set while the manager is still inactive, before anything
            // wakes.
            FillAudio(sound);
            PrefabFetcher fetcher = SceneObject<PrefabFetcher>(roots, "PrefabFetcher", false);
            FillPrefabFetcher(fetcher);

            SceneObject<TimeScaleManager>(roots, "TimeScaleManager", false);
            SceneObject<FrameRateManager>(roots, "FrameRateManager", false);
            SceneObject<ControlManager>(roots, "ControlManager", false);
            SceneObject<WorldBuilder>(roots, "WorldBuilder", false);
            SceneObject<CurvedWorldController>(roots, "CurvedWorldController", false);
            SceneObject<DebugControls>(roots, "DebugControls", false);
            SceneObject<InAppPurchaser>(roots, "InAppPurchaser", false);

            GameObject camera = new GameObject("Main Camera");
            camera.SetActive(false);
            // The MainCamera tag is what Unity's Camera.main lookup matches.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            Fill(camera.AddComponent<CameraController>());
            roots.Add(camera);

            SceneObject<GameController>(roots, "GameController", false);
            // The UI root: ViewControllerManager puts every screen under the GameSceneController's object.
            GameObject ui = SceneObject<GameSceneController>(roots, "GameSceneController", false).gameObject;
            // The UI root gets a RectTransform, like the screens that are later parented under it.
            ui.AddComponent<RectTransform>();

            roots.Add(BuildDebugPanel());

            // The home screen's stage: the ground the character stands on in the menus, before a run builds the track.
            GameObject stage = new GameObject("HomeScreenStage");
            stage.SetActive(false);
            stage.layer = LayerMask.NameToLayer(Layers.floor);
            stage.tag = Tags.floor;
            BoxCollider ground = stage.AddComponent<BoxCollider>();
            // With center y -0.5 and height 1, the top of the box is at y 0; x spans -1 to 4,
            // which covers the lanes 0 to 3, and z spans -10 to 10.
            ground.center = new Vector3(1.5f, -0.5f, 0f);
            ground.size = new Vector3(5f, 1f, 20f);
            roots.Add(stage);

            // Activation follows the list order, so GameVariables and the other data objects are
            // active before the controllers that come later.
            foreach (GameObject root in roots)
            {
                root.SetActive(true);
            }
        }

        static T SceneObject<T>(List<GameObject> roots, string name, bool hasJson) where T : MonoBehaviour
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            T component = go.AddComponent<T>();
            // Fill runs first so that nested data is never null; the JSON then overwrites only the
            // fields it names, and every other field keeps Fill's value.
            Fill(component);
            if (hasJson)
            {
                JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(SceneDataFolder, name + ".json")), component);
            }
            roots.Add(go);
            return component;
        }

        // The debug panel the scene holds: its Start builds one row per setting from the row prefab; the scene
        // wires its done button to hide it.
        static GameObject BuildDebugPanel()
        {
            GameObject panel = new GameObject("DebugUIViewController");
            panel.SetActive(false);
            panel.AddComponent<Canvas>();
            DebugUIViewController debugUI = panel.AddComponent<DebugUIViewController>();
            BuildFields(panel, debugUI);
            // This replaces whatever BuildFields put into the row field with a separate row prefab
            // asset.
            debugUI.debugVariableElement = UIPrefab(typeof(DebugVariableUIElelement), "DebugVariableUIElelement");
            debugUI.doneButton.onClick.AddListener(() => panel.SetActive(false));
            return panel;
        }

        #endregion

        #region Inspector data

        /// <summary>
        /// Like Unity's serializer for a scene object: every [Serializable] class field holds an object and
        /// every array or list an (empty) collection, so nested inspector data is never null.
        /// </summary>
        public static void Fill(object target)
        {
            // Recursion starts at depth 0; see the limit below.
            Fill(target, 0);
        }

        static void Fill(object target, int depth)
        {
            // The depth limit stops the recursion on serializable classes that contain themselves;
            // objects nested deeper than 8 levels are left as found.
            if (target == null || depth > 8)
            {
                return;
            }
            foreach (FieldInfo field in SerializedFields(target.GetType()))
            {
                Type type = field.FieldType;
                object value = field.GetValue(target);
                // Unity object references and interface fields cannot be created here, so they
                // stay null; an existing class value is filled in place but never replaced.
                if (value != null || typeof(UnityEngine.Object).IsAssignableFrom(type) || type.IsInterface)
                {
                    // Value types are skipped, because GetValue returns a boxed copy and filling
                    // that copy would not change the target.
                    if (value != null && !type.IsValueType && IsSerializableClass(type) && !(value is UnityEngine.Object))
                    {
                        Fill(value, depth + 1);
                    }
                    continue;
                }
                if (type.IsArray)
                {
                    // A zero-length array of the field's element type.
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    field.SetValue(target, Activator.CreateInstance(type));
                }
                else if (IsSerializableClass(type) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    object created = Activator.CreateInstance(type);
                    field.SetValue(target, created);
                    Fill(created, depth + 1);
                }
            }
        }

        static bool IsSerializableClass(Type type)
        {
            // string and delegate types are classes marked serializable in .NET, so they are
            // excluded by name.
            return type.IsClass && !type.IsAbstract && type.IsSerializable && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type);
        }

        // Public or [SerializeField] instance fields, not [NonSerialized], of the type and its bases.
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // The walk climbs the base classes but stops at object and at the first type from
            // Unity's own assembly, so only fields declared in the game's own classes are
            // returned.
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // NonSerialized fields and readonly fields are left out, as Unity's serializer
                    // leaves them out too.
                    if (field.IsNotSerialized || field.IsInitOnly)
                    {
                        continue;
                    }
                    // Public fields always count; a private or protected field counts only when it
                    // has SerializeField.
                    if (field.IsPublic || field.GetCustomAttribute<SerializeField>() != null)
                    {
                        yield return field;
                    }
                }
            }
        }

        static void FillAudio(SoundEffectsManager sound)
        {
            // The mixer and both groups are new empty objects; nothing connects them.
            sound.audioMixer = new UnityEngine.Audio.AudioMixer();
            sound.musicMixerGroup = new UnityEngine.Audio.AudioMixerGroup();
            sound.sfxMixerGroup = new UnityEngine.Audio.AudioMixerGroup();
            // Each public AudioClip field of the clip store gets a clip named after the field;
            // fields of other types are skipped.
            foreach (FieldInfo field in typeof(AudioClipStore).GetFields())
            {
                if (field.FieldType == typeof(AudioClip))
                {
                    field.SetValue(sound.audioClips, Clip(field.Name));
                }
            }
            // The splat sounds are a list, not an AudioClip field, so the loop above does not
            // reach them; they are given two clips here.
            sound.audioClips.splatSounds = new List<AudioClip> { Clip("splat1"), Clip("splat2") };
        }

        static AudioClip Clip(string name)
        {
            // 44100 samples on one channel at 44100 Hz make a clip one second long, not streamed.
            return AudioClip.Create(name, 44100, 1, 44100, false);
        }

        #endregion

        #region Resources

        static void RegisterResources()
        {
            // The screen registry: one child per screen prefab.
            GameObject registry = Asset("ViewControllerManager");
            foreach (Type type in Game.GetTypes())
            {
                if (type.IsSubclassOf(typeof(ViewController)) && !type.IsAbstract)
                {
                    ScreenPrefab(type).transform.SetParent(registry.transform, false);
                }
            }
            // FramesPerSecondUI gets its own screen prefab in the registry as well.
            ScreenPrefab(typeof(FramesPerSecondUI)).transform.SetParent(registry.transform, false);
            Resources.Register(ResourcePaths.ViewControllerManager, registry);

            foreach (WorldSegmentTag.Value tag in Enum.GetValues(typeof(WorldSegmentTag.Value)))
            {
                // The path is registered without its ".prefab" extension, since lookups go by the
                // path without it.
                Resources.Register(ResourcePaths.PathForSegment(tag, false).Replace(".prefab", ""), SegmentPrefab(tag));
            }
            foreach (WorldSegmentEnvironmentTag.Value tag in Enum.GetValues(typeof(WorldSegmentEnvironmentTag.Value)))
            {
                GameObject environment = Asset(tag.ToString());
                environment.AddComponent<WorldEnvironment>();
                Resources.Register(ResourcePaths.PathForEnvironment(tag, false).Replace(".prefab", ""), environment);
            }
            // One sprite for each painting index, from 1 up to numberOfPaintings inclusive.
            for (int i = 1; i <= LoadingScreenViewController.numberOfPaintings; i++)
            {
                Sprite painting = new Sprite();
                painting.name = "LOADINGPAINTING" + i;
                Resources.Register(ResourcePaths.PathForLoadingScreen(i, false), painting);
            }
            // Seven comic panels, registered as "Comics/AComic1" to "Comics/AComic7".
            for (int i = 1; i <= 7; i++)
            {
                Sprite panel = new Sprite();
                panel.name = "AComic" + i;
                Resources.Register("Comics/AComic" + i, panel);
            }
        }

        // The tutorial segment's triggers, in the order the player meets them, one every TutorialStepLength.
        static readonly string[] TutorialMessages = {
            MessageEvent.tutorialRestartPoint, MessageEvent.tutorialSwipeLeft, MessageEvent.tutorialSwipeRight,
            MessageEvent.tutorialSwipeJump, MessageEvent.tutorialSawModeHoldDown, MessageEvent.tutorialPayGold,
            MessageEvent.tutorialSawModeHoldDown2, MessageEvent.tutorialLookOutForNuts, MessageEvent.tutorialUpgradeAbilities
        };
        /// <summary>
        /// With 9 messages, the tutorial segment is 9 × 20 = 180 long; every other segment is 20
        /// long.
        /// </summary>
        const float TutorialStepLength = 20f;

        // A segment: its bounding trigger box (20 long, the tutorial one step per message, on the lanes' x range 0..3)
        // and a floor on the Floor layer.
        static GameObject SegmentPrefab(WorldSegmentTag.Value tag)
        {
            bool tutorial = tag == WorldSegmentTag.Value.Tutorial;
            float length = tutorial ? TutorialStepLength * TutorialMessages.Length : 20f;
            GameObject segment = Asset(tag.ToString());
            BoxCollider bounds = segment.AddComponent<BoxCollider>();
            // Centering at length / 2 makes the segment run from z 0 to z length from its origin;
            // x runs from -1 to 4 and y from 0 to 5.
            bounds.center = new Vector3(1.5f, 2.5f, length / 2);
            bounds.size = new Vector3(5f, 5f, length);
            bounds.isTrigger = true;
            WorldSegment worldSegment = segment.AddComponent<WorldSegment>();
            Fill(worldSegment);
            // Fill has just created the nested tag object, so its value can be set without a null
            // check.
            worldSegment.worldSegmentTag.value = tag;

            GameObject floor = Child(segment, "Floor");
            floor.layer = LayerMask.NameToLayer(Layers.floor);
            floor.tag = Tags.floor;
            BoxCollider floorBox = floor.AddComponent<BoxCollider>();
            // As on the home stage, the floor's top face is at y 0 along the whole length.
            floorBox.center = new Vector3(1.5f, -0.5f, length / 2);
            floorBox.size = new Vector3(5f, 1f, length);

            if (tag == WorldSegmentTag.Value.WooodsCheckpoint1)
            {
                // This checkpoint trigger sits at z 10, the middle of its 20-long segment.
                MessageTrigger(segment, "CheckpointTrigger", 10f, MessageEvent.tagCheckpoint, null);
            }
            for (int i = 0; tutorial && i < TutorialMessages.Length; i++)
            {
                // Trigger i sits in the middle of its step, at (i + 0.5) × 20: the first at z 10,
                // the ninth at z 170; its name and its message are the same string.
                MessageTrigger(segment, TutorialMessages[i], (i + 0.5f) * TutorialStepLength, MessageEvent.tagTutorial, TutorialMessages[i]);
            }
            return segment;
        }

        // A thin trigger across the lanes at z that sends the message when the player passes it.
        static void MessageTrigger(GameObject segment, string name, float z, string messageTag, string message)
        {
            GameObject child = Child(segment, name);
            BoxCollider box = child.AddComponent<BoxCollider>();
            // The box is 1 deep at z and spans x -1 to 4 and y 0 to 2, so a player in any lane
            // crosses it.
            box.center = new Vector3(1.5f, 1f, z);
            box.size = new Vector3(5f, 2f, 1f);
            box.isTrigger = true;
            MessageEventTrigger trigger = child.AddComponent<MessageEventTrigger>();
            Fill(trigger);
            // messageEvent exists because Fill created it on the line above.
            trigger.messageEvent.messageTag = messageTag;
            trigger.messageEvent.message = message;
        }

        #endregion

        #region Screens

        /// <summary>A screen prefab: root with Canvas, CanvasGroup and the screen, one child per field it reads.</summary>
        static GameObject ScreenPrefab(Type screenType)
        {
            GameObject root = Asset(screenType.Name);
            root.AddComponent<RectTransform>();
            root.AddComponent<Canvas>();
            root.AddComponent<CanvasGroup>();
            Component screen = root.AddComponent(screenType);
            // Fill runs before BuildFields, and BuildFields skips any field that already holds a
            // Unity object.
            Fill(screen);
            BuildFields(root, screen);
            if (screen is TutorialViewController tutorial)
            {
                // The popup's message and button sit in the container that the tutorial shrinks and fades.
                tutorial.messageText.transform.SetParent(tutorial.upperContainer.transform, false);
                // Both are reparented with their local values kept, since SetParent is called with
                // false.
                tutorial.nextButton.transform.SetParent(tutorial.upperContainer.transform, false);
            }
            return root;
        }

        // A UI prefab (a row or widget) whose root holds the component and its field children.
        static GameObject UIPrefab(Type type, string name)
        {
            GameObject root = Asset(name);
            root.AddComponent<RectTransform>();
            Component component = root.AddComponent(type);
            Fill(component);
            BuildFields(root, component);
            return root;
        }

        // Components the scripts find beside or under a field's object (GetComponent(s)InChildren on it).
        static Type ExtraComponent(string fieldName)
        {
            // These names get one more component on the field's child, besides the one its field
            // type asks for.
            if (fieldName == "skinnerBoxButton")
            {
                return typeof(SkinnerBoxButton);
            }
            // Matches a single digit only, such as "coin3Button" or "gem0Button"; "coin10Button"
            // gets nothing.
            if (Regex.IsMatch(fieldName, "^(coin|gem)[0-9]Button$"))
            {
                return typeof(PurchaseItemButton);
            }
            if (fieldName == "coinsButton" || fieldName == "coinsGemsButton" || fieldName == "currencyButton")
            {
                return typeof(CurrencyButton);
            }
            if (fieldName == "upperContainer")
            {
                return typeof(CanvasGroup);
            }
            if (fieldName == "lumberjackModel" || fieldName == "toolBox")
            {
                return typeof(Animator);
            }
            return null;
        }

        /// <summary>
        /// For each field of a Component or GameObject type the component reads, a child named after the field
        /// holding that component (a game widget gets its own field children in turn). Buttons get an Image and
        /// a label child "Text" and an icon child "Image".
        /// </summary>
        static void BuildFields(GameObject go, Component component)
        {
            // Each child is named exactly after its field, and this is the name Commands.Tap
            // matches first.
            foreach (FieldInfo field in SerializedFields(component.GetType()))
            {
                Type type = field.FieldType;
                // Fields typed as a ViewController are left empty rather than given a nested
                // screen, and fields that already hold an object are kept.
                if (typeof(ViewController).IsAssignableFrom(type) || field.GetValue(component) as UnityEngine.Object != null)
                {
                    continue;
                }
                if (type == typeof(Sprite))
                {
                    // Sprite fields get a new sprite named after the field, with no child object.
                    Sprite sprite = new Sprite();
                    sprite.name = field.Name;
                    field.SetValue(component, sprite);
                    continue;
                }
                // Numbers, strings and data classes are skipped here; Fill has already given them
                // their values.
                if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
                {
                    continue;
                }
                GameObject child = Child(go, field.Name);
                child.AddComponent<RectTransform>();
                if (type == typeof(GameObject))
                {
                    field.SetValue(component, child);
                }
                else
                {
                    field.SetValue(component, Widget(child, type));
                }
                // The extra component goes on the same child, after the field's own component.
                Type extra = ExtraComponent(field.Name);
                if (extra != null)
                {
                    Widget(child, extra);
                }
            }
        }

        static Component Widget(GameObject child, Type type)
        {
            // Transform-typed fields get the child's own transform, since a second transform
            // cannot be added.
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return child.transform;
            }
            // Buttons and toggles get an Image, a "Text" label child and an "Image" icon child;
            // the label starts empty, so Tap can match such a button only by its object name until
            // a script sets the text.
            if (type == typeof(Button) || type == typeof(ToggleButton) || type == typeof(Toggle))
            {
                if (child.GetComponent<Image>() == null)
                {
                    child.AddComponent<Image>();
                }
                if (type == typeof(ToggleButton))
                {
                    // A ToggleButton also needs a Button on the same object.
                    child.AddComponent<Button>();
                }
                Child(child, "Text").AddComponent<Text>();
                Child(child, "Image").AddComponent<Image>();
            }
            Component widget = child.AddComponent(type);
            if (widget is CurrencyButton currency)
            {
                // The Button is found only when it was added before this component, as for a
                // Button field that also gets CurrencyButton through ExtraComponent.
                currency.button = child.GetComponent<Button>();
            }
            // Only game types get their own field children; Unity UI components are not recursed
            // into.
            if (type.Assembly == Game)
            {
                Fill(widget);
                BuildFields(child, widget);
            }
            return widget;
        }

        #endregion

        #region Prefabs

        static void FillPrefabFetcher(PrefabFetcher fetcher)
        {
            // The groups filled below are not null, because SceneObject ran Fill on the fetcher
            // before this call.
            fetcher.waynesawPlayer = PlayerPrefab();
            fetcher.healthBubble = Asset("HealthBubble");
            HealthBubbleController bubble = fetcher.healthBubble.AddComponent<HealthBubbleController>();
            Fill(bubble);
            bubble.shieldObject = Child(fetcher.healthBubble, "Shield");
            fetcher.machineGunCollider = Asset("MachineGunCollider");
            TriggerBox(fetcher.machineGunCollider, new Vector3(3f, 2f, 20f));
            Fill(fetcher.machineGunCollider.AddComponent<MachineGunController>());
            fetcher.machineGunPowerup = Asset("machineGunPowerup");
            fetcher.goldRushPowerup = Asset("goldRushPowerup");

            FillGroup(fetcher.particleFabs, ParticlePrefab);
            FillGroup(fetcher.enemies, EnemyPrefab);
            FillGroup(fetcher.decorations, Asset);
            FillGroup(fetcher.gameplayCollectibles, CollectiblePrefab);
            FillGroup(fetcher.sideEnvironment, Asset);
            FillGroup(fetcher.checkpoint, Asset);
            FillGroup(fetcher.otherGameplayPrefabs, Asset);
            // speedBoost was just created by the FillGroup call above; here it gets its tag and a
            // thin trigger.
            fetcher.otherGameplayPrefabs.speedBoost.tag = Tags.speedBooster;
            TriggerBox(fetcher.otherGameplayPrefabs.speedBoost, new Vector3(1f, 0.2f, 1f));
            FillGroup(fetcher.editorFabs, Asset);
            // Both mission prefabs replace the empty values Fill gave these fields.
            fetcher.userInterface.missionUIElement = UIPrefab(typeof(MissionUIElementController), "missionUIElement");
            fetcher.userInterface.missionUINoButtons = UIPrefab(typeof(MissionUIElementController), "missionUINoButtons");

            foreach (FieldInfo field in typeof(PrefabFetcher).GetFields())
            {
                if (field.FieldType == typeof(GloryKillFabs))
                {
                    // Fields whose name ends in "Particles" get particle prefabs and the rest get
                    // glory-kill prefabs; the cast is needed because the two method groups in the
                    // conditional have no type of their own.
                    bool extras = field.Name.EndsWith("Particles");
                    FillGroup(field.GetValue(fetcher), extras ? (Func<string, GameObject>)ParticlePrefab : GloryKillPrefab);
                }
            }
        }

        // Every GameObject field of a prefab group (nested groups too) gets a placeholder from make(fieldName).
        static void FillGroup(object group, Func<string, GameObject> make)
        {
            // Only public instance fields are visited; nested PrefabGroup fields are filled with
            // the same factory.
            foreach (FieldInfo field in group.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(group, make(field.Name));
                }
                else if (typeof(PrefabGroup).IsAssignableFrom(field.FieldType))
                {
                    FillGroup(field.GetValue(group), make);
                }
            }
        }

        static GameObject ParticlePrefab(string name)
        {
            GameObject particles = Asset(name);
            particles.AddComponent<ParticleSystem>();
            return particles;
        }

        static GameObject GloryKillPrefab(string name)
        {
            GameObject kill = Asset(name);
            EnemyGloryAnimator animator = kill.AddComponent<EnemyGloryAnimator>();
            Fill(animator);
            animator.animationName = "GloryKill";
            kill.AddComponent<Animator>();
            return kill;
        }

        static GameObject CollectiblePrefab(string name)
        {
            GameObject collectible = Asset(name);
            NestedTag tag = Tagged(collectible, GameElementTypeValue.Pickup);
            // The field name is parsed ignoring case into a PickupTypeValue, so a field name with
            // no matching member throws during scene building.
            tag.pickUpType.value = (PickupTypeValue)Enum.Parse(typeof(PickupTypeValue), name, true);
            tag.ReloadStringValue();
            collectible.tag = Tags.collectible;
            TriggerBox(collectible, new Vector3(0.5f, 0.5f, 0.5f));
            Fill(collectible.AddComponent<CollectibleController>());
            return collectible;
        }

        // Enemy field names to EnemyTypeValue (trees and rocks one level deeper).
        static GameObject EnemyPrefab(string name)
        {
            GameObject enemy = Asset(name);
            NestedTag tag = Tagged(enemy, GameElementTypeValue.Enemy);
            // Examples: "woodsVariantB" becomes a Tree of WoodsTreeVariantB, and
            // "woodsWith2VariantA" becomes a RockBarrier of WoodsRockWidth2VariantA.
            Match tree = Regex.Match(name, "^woodsVariant([A-Z])$");
            Match rock = Regex.Match(name, "^woodsWith([0-9])Variant([A-Z])$");
            if (tree.Success)
            {
                tag.enemyType.value = EnemyTypeValue.Tree;
                tag.treeType.value = (TreeTypeValue)Enum.Parse(typeof(TreeTypeValue), "WoodsTreeVariant" + tree.Groups[1].Value);
            }
            else if (rock.Success)
            {
                tag.enemyType.value = EnemyTypeValue.RockBarrier;
                tag.rockType.value = (RockTypeValue)Enum.Parse(typeof(RockTypeValue), "WoodsRockWidth" + rock.Groups[1].Value + "Variant" + rock.Groups[2].Value);
            }
            else
            {
                EnemyTypeValue type;
                // Other names are tried as they stand and then with "Human" in front; if both
                // fail, Enum.Parse throws.
                if (!Enum.TryParse(name, true, out type))
                {
                    type = (EnemyTypeValue)Enum.Parse(typeof(EnemyTypeValue), "Human" + name, true);
                }
                tag.enemyType.value = type;
            }
            tag.ReloadStringValue();
            enemy.tag = Tags.enemy;
            BoxCollider box = enemy.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 0.5f, 0f);
            // The box is 0.6 wide and deep and 1 high, with its bottom at y 0.
            box.size = new Vector3(0.6f, 1f, 0.6f);
            Fill(enemy.AddComponent<EnemyController>());
            Child(enemy, "Model");
            return enemy;
        }

        static NestedTag Tagged(GameObject go, GameElementTypeValue type)
        {
            TaggedPrefab tagged = go.AddComponent<TaggedPrefab>();
            Fill(tagged);
            tagged.nestedTag.type.value = type;
            return tagged.nestedTag;
        }

        // The player: colliders per mode, the bodies, the named bones, a kinematic Rigidbody so triggers fire.
        static GameObject PlayerPrefab()
        {
            GameObject player = Asset("Waynesaw");
            Rigidbody body = player.AddComponent<Rigidbody>();
            // The body is kinematic, so physics never moves the player; its position is set only
            // by code.
            body.isKinematic = true;
            PlayerController controller = player.AddComponent<PlayerController>();
            Fill(controller);
            // Each mode gets its own trigger box: normal 0.5 × 1 × 0.5, saw 0.5 × 0.5 × 0.8, super
            // saw 1 × 1 × 1, each resting on the ground.
            controller.normalModeCollider = TriggerBox(Child(player, "NormalModeCollider"), new Vector3(0.5f, 1f, 0.5f));
            controller.sawModeCollider = TriggerBox(Child(player, "SawModeCollider"), new Vector3(0.5f, 0.5f, 0.8f));
            controller.superSawCollider = TriggerBox(Child(player, "SuperSawCollider"), new Vector3(1f, 1f, 1f));
            controller.sawModeParticleOrigin = Child(player, "SawModeParticleOrigin").transform;
            controller.normalModeWaynesawGameObject = Child(player, "Waynesaw_Normal");
            controller.superSawModeWaynesawGameObject = Child(player, "Waynesaw_SuperSaw");
            // The hand bone sits under the normal-mode body, and "CHAINGUN" sits under the hand.
            GameObject hand = Child(controller.normalModeWaynesawGameObject, "Arm_Hand_R");
            Child(hand, "CHAINGUN");
            player.AddComponent<WaynesawAnimationController>();
            return player;
        }

        static BoxCollider TriggerBox(GameObject go, Vector3 size)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            // Centering at half the height puts the bottom of the box at the object's local y 0.
            box.center = new Vector3(0f, size.y / 2f, 0f);
            box.size = size;
            box.isTrigger = true;
            return box;
        }

        #endregion

        #region Helpers

        // A new asset (prefab) root; children made with Child become part of it.
        static GameObject Asset(string name)
        {
            GameObject go = new GameObject(name);
            go.MarkAsAsset();
            return go;
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            // Passing false keeps the child's local position, rotation and scale as they are
            // rather than preserving its world values.
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        #endregion
    }
}
