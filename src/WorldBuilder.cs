/*
 * Streams an endless track of level segments in front of the player, and bakes segment and
 * environment prefabs into lighter copies. A per-level plan of segment tags is produced in batches
 * of three checkpoints; each frame the plan is walked by sequenceIDX, and segments are
 * instantiated, placed end to end along z, and parented under one "world" object. Segments far
 * behind the player are destroyed, and those beyond draw distance are kept inactive. Each new
 * segment's environment is attached later through a throttled queue drained in LateUpdate. A reset
 * destroys everything and rebuilds from the segment where the last crossed checkpoint was
 * recorded.
 */
using UnityEngine;
using System.Collections.Generic;
using VacuumShaders.CurvedWorld;
using GameUtils;

/// <summary>
/// Singleton that owns the live track. Other components report player progress to it through
/// UpdatePlayerSegment and OnCheckpointCrossed.
/// </summary>
public class WorldBuilder : Singleton<WorldBuilder>
{
    /// <summary>
    /// Live segments in track order. The last entry is the furthest segment ahead, which
    /// LastSegment and pushSegment rely on.
    /// </summary>
    List<WorldSegment> segments = new List<WorldSegment>();
    /// <summary>
    /// Segments whose environment has not been attached yet, oldest first. Entries become null when
    /// their segment is destroyed before being processed.
    /// </summary>
    List<GameObject> environmentQueue = new List<GameObject>();

    /// <summary>
    /// Throttle for GenerateNextEnvironment. Unforced attaches stop once the previous frame spent
    /// more than this many seconds attaching, or once the count for this frame exceeds
    /// instantiationLimit.
    /// </summary>
    private float frameInstantiationDurationLimit = 0.02f;
    private int instantiationLimit = 1;
    private int numInstantiatedCurrentFrame = 0;
    private int numInstantiatedLastFrame = 0;
    private float lastFrameInstantiationDuration = 0;
    private float currentFrameInstantiationDuration = 0;

    /// <summary>
    /// Cache from segment tag to loaded prefab. It starts empty and is filled on demand by
    /// TemplateForTag.
    /// </summary>
    private Dictionary<WorldSegmentTag.Value, GameObject> _templateDictionary = null;
    private Dictionary<WorldSegmentTag.Value, GameObject> templateDictionary
    {
        get
        {
            if (_templateDictionary == null)
            {
                LoadTemplates();
            }
            return _templateDictionary;
        }
    }
    /// <summary>
    /// Index into segmentSequence of the next segment to push. pushSegment stamps it on the segment
    /// and then increments it.
    /// </summary>
    private int sequenceIDX = 0;
    /// <summary>
    /// Checkpoint number where the next generated batch of the plan starts.
    /// </summary>
    private int lastGeneratedCheckpoint = 0;
    /// <summary>
    /// Plan index of the segment the player was in when a checkpoint was last crossed. ResetWorld
    /// rebuilds the track from here.
    /// </summary>
    private int lastCrossedCheckpointSequenceIDX = 0;

    /// <summary>
    /// Tags of every pushed segment, appended in push order by pushSegment.
    /// </summary>
    private List<WorldSegmentTag.Value> sessionSegmentTags = new List<WorldSegmentTag.Value>();
    private List<WorldSegmentTag.Value> previousSessionSegmentTags = new List<WorldSegmentTag.Value>();
    private List<WorldSegmentTag.Value> allSegmentTags = new List<WorldSegmentTag.Value>();
    private GameLevel gameLevel = null;
    private int currentPlayerSegmentSequenceIDX = 0;
    private Dictionary<WorldSegmentEnvironmentTag.Value, GameObject> environmentTemplateDictionary = new Dictionary<WorldSegmentEnvironmentTag.Value, GameObject>();

    private GameObject world;
    private Coroutine updateWorldCoroutine;

    public bool PauseUpdateCheck = false;

    // Change world generation with enable/disables
    public void SetEnabled(bool enable)
    {
        enabled = enable;
        PauseUpdateCheck = !enabled;
    }

    /// <summary>
    /// Planned order of segment tags for the current level. It grows in batches and is never
    /// trimmed while a level is loaded.
    /// </summary>
    List<WorldSegmentTag.Value> segmentSequence = new List<WorldSegmentTag.Value>();

    void Awake()
    {
        // Parent container for every live segment. It is created once, before any OnEnable can
        // push segments.
        world = new GameObject();
        world.name = "world";
    }

    private bool HasLoadedInitialSelectedLevel()
    {
        return segmentSequence != null && segmentSequence.Count > 0;
    }

    /// <summary>
    /// Starts a new plan for the level from startCheckpoint and generates its first batch. Segments
    /// already built are left alone; ResetWorld is what rebuilds them.
    /// </summary>
    public void SetGameLevel(GameLevel level, int startCheckpoint) {
        segmentSequence = new List<WorldSegmentTag.Value>();
        sequenceIDX = 0;
        lastCrossedCheckpointSequenceIDX = 0;
        lastGeneratedCheckpoint = startCheckpoint;
        gameLevel = level;
        GenerateSegmentsIfNecessary();
    }

    // Rebuild on level change
    public void ReloadWithSelectedLevel() {
        // The start checkpoint is the level's saved last checkpoint, or 0 when none is saved.
        GameLevel level = GameLevel.GetLevel(GameData.Instance.selectedLevel);
        Checkpoint checkpoint = GameData.Instance.LastCheckpointForLevel(level.identifier);
        int startingCheckpoint = checkpoint == null ? 0 : checkpoint.number;
        SetGameLevel(level, startingCheckpoint);
    }

    void OnSelectedLevelChanged(GameLevel level)
    {
        ReloadWithSelectedLevel();
    }

    // Keep track of player segment in case they crashes/gets revived
    public void UpdatePlayerSegment(WorldSegment playerEnteredSegment) {
        // Called as the player enters a segment. The stored index is read when a checkpoint is
        // crossed.
        currentPlayerSegmentSequenceIDX = playerEnteredSegment.sequenceIDX;
    }

    public void OnCheckpointCrossed(Checkpoint checkpoint) {
        // Uses the segment index reported by UpdatePlayerSegment rather than the checkpoint
        // argument, so the rebuild point is the player's segment at the moment of crossing.
        lastCrossedCheckpointSequenceIDX = currentPlayerSegmentSequenceIDX;
    }

    private void GenerateSegmentsIfNecessary()
    {
        // A new batch is generated when the plan is empty, or when fewer than about 20 planned
        // tags remain ahead. For example, with 40 tags planned and sequenceIDX at 21, 21 > 20
        // triggers a batch, while at 20 it does not.
        bool needsGeneration = segmentSequence.Count == 0 || sequenceIDX > segmentSequence.Count - 20;
        if (needsGeneration)
        {
            int startChkpt = lastGeneratedCheckpoint;
            // Each batch covers three checkpoints, and the next batch starts where this one ended.
            int chkptLength = 3;
            int endChkpt = startChkpt + chkptLength;
            segmentSequence.AddRange(WorldSegmentTransitions.GenerateSegments(gameLevel, startChkpt, chkptLength));
            lastGeneratedCheckpoint = endChkpt;
        }
    }

    void OnEnable()
    {
        // Builds the plan for the selected level only if none is loaded yet, so re-enabling keeps
        // the current plan.
        CheckInitialLevelLoad();
        
        // Listners
        GameData.OnGameLevelChanged += OnSelectedLevelChanged;

        // The update loop coroutine is started on every enable. Disabling the component doesn't
        // stop a coroutine, so OnDisable stops this one.
        updateWorldCoroutine = StartCoroutine(CheckUpdateWorld());
    }

    /// <summary>
    /// Runs from both OnEnable and ResetWorld, so the reset path always finds a plan to index into.
    /// </summary>
    void CheckInitialLevelLoad() {
        if (!HasLoadedInitialSelectedLevel())
        {
            ReloadWithSelectedLevel();
        }
    }

    void OnDisable()
    {
        // Listners
        GameData.OnGameLevelChanged -= OnSelectedLevelChanged;
        // Stops the coroutine started in OnEnable. Because each enable starts a fresh one and
        // stores it here, only one update loop runs at a time.
        StopCoroutine(updateWorldCoroutine);
    }

    private bool RunningTestWorldSequence()
    {
        return Debugging.Instance.testWorldSequence;
    }

    public static float[] LaneCenters()
    {
        // Fixed lane centers, 0.75 apart. They are independent of the offsets used by
        // xCoordinateForLane.
        return new[] { 0.75f, 1.5f, 2.25f };
    }

    /// <summary>
    /// Matches on z only, testing whether the point's z lies within each segment collider's bounds.
    /// Segments without a collider are skipped. When two segments touch at a boundary, the later
    /// one in the list wins, and null is returned when nothing contains the point.
    /// </summary>
    public WorldSegment SegmentContainingPoint(Vector3 point)
    {
        WorldSegment matchingSegment = null;
        foreach (WorldSegment segment in segments)
        {
            Collider collider = segment.gameObject.GetComponent<Collider>();
            if (collider != null)
            {
                bool contained = (collider.bounds.min.z <= point.z && collider.bounds.max.z >= point.z);
                if (contained)
                {
                    matchingSegment = segment;
                }
            }
        }

        return matchingSegment;
    }

    public WorldSegment CurrentPlayerSegment()
    {
        return SegmentContainingPoint(PlayerController.Instance().transform.position);
    }

    public int CurrentPlayerSegmentSequenceIDX()
    {
        // Dereferences the result directly, so the player must be inside a live segment when this
        // is called.
        return CurrentPlayerSegment().sequenceIDX;
    }

    public void Reset(bool firstLevelLoad = false, UnityEngine.Events.UnityAction completion = null)
    {
        // Forwards to ResetWorld. The completion runs only after the world has been cleared and
        // rebuilt.
        ResetWorld(firstLevelLoad, delegate {

            if (completion != null)
            {
                completion();
            }
        });
    }

    public System.Collections.IEnumerator ClearAllWorld(UnityEngine.Events.UnityAction completion = null) {
        // Eagerly destroying reduces garbage collection hangs during level load (horribly laggy)
        DestroyAllSegments();
        // Waiting one frame lets the Destroy calls take effect before unused assets are unloaded.
        yield return null;
        // Yields the asynchronous unload, so the completion runs only after it finishes.
        yield return Resources.UnloadUnusedAssets();

        if (completion != null) {
            completion();
        }
    }

    /// <summary>
    /// Clears the track, then rebuilds it inside the clear's completion. In normal play the first
    /// rebuilt segment is the one at lastCrossedCheckpointSequenceIDX, with its checkpoint trigger
    /// turned off, and the track is then preloaded ahead of it.
    /// </summary>
    private void ResetWorld(bool firstLevelLoad = false, UnityEngine.Events.UnityAction completion = null)
    {
        CheckInitialLevelLoad();

        StartCoroutine(ClearAllWorld(delegate {

            if (RunningTestWorldSequence())
            {
                TestWorldSequence sequence = Debugging.Instance.enabledSequence;
                // A test sequence pushes all of its segments at once. The world is extended
                // further only when the sequence loops.
                LoadSegmentSequence(sequence.sequence.ToValueArray());
                if (sequence.loops)
                {
                    UpdateWorld(new Vector3(0, 0, 0), firstLevelLoad);
                }
            }
            else
            {
                // Add previous checkpoint (chkpt in progress)
                sequenceIDX = lastCrossedCheckpointSequenceIDX;
                // Indexes the plan directly, so lastCrossedCheckpointSequenceIDX must lie within
                // segmentSequence. CheckInitialLevelLoad above ensures the plan is not empty.
                GameObject templateForPreviousSegment = TemplateForTag(segmentSequence[sequenceIDX]);
                if (templateForPreviousSegment.GetComponent<WorldSegment>().IsCheckpoint())
                {
                    // When the resume segment is itself a checkpoint, the generic start segment is
                    // built in its place and no separate start segment is put in front.
                    templateForPreviousSegment = TemplateForTag(WorldSegmentTag.Value.StartSegment);
                }
                else
                {
                    // Add segment which will appear right before
                    Checkpoint lastCheckpoint = GameData.Instance.LastCheckpointForLevel(gameLevel.identifier);
                    if (lastCheckpoint != null) {
                        // A saved checkpoint puts the generic start segment in front of the resume
                        // segment.
                        AddStartSegment(WorldSegmentTag.Value.StartSegment);
                    } else {
                        // First time - use the start segment dedicated for that level - or the normal starting segment
                        WorldSegmentTag.Value startingSegmentForLevel = WorldSegmentTransitions.StartSegmentForLevel(gameLevel.identifier);
                        // With no saved checkpoint, a level-specific start segment is added only
                        // when the level defines one that is a valid enum member. Otherwise the
                        // resume segment comes first.
                        if (startingSegmentForLevel != WorldSegmentTag.Value.None && System.Enum.IsDefined(typeof(WorldSegmentTag.Value), startingSegmentForLevel)) {
                            AddStartSegment(startingSegmentForLevel);
                        }
                    }
                }

                // A start segment is not in the plan, so the rebuilt segment keeps its own index.
                sequenceIDX = lastCrossedCheckpointSequenceIDX;
                // This segment's checkpoint trigger is disabled, so rebuilding at a checkpoint
                // does not count as crossing it again.
                WorldSegment previousSegment = generateWorldSegmentFromTemplate(templateForPreviousSegment).GetComponent<WorldSegment>();
                RemoveCheckpointFromSegment(previousSegment);
                pushSegment(previousSegment);

                // Always preloads as a first level load here, independent of the firstLevelLoad
                // argument, which only reaches the looping test sequence.
                UpdateWorld(new Vector3(0, 0, 0), true);

                // Fully generate the new segment on the first level load.
            }

            if (completion != null)
            {
                completion();
            }
        }));
    }

    // Add level specific segment to accompany the targeted checkpoint
    void AddStartSegment(WorldSegmentTag.Value segmentTag = WorldSegmentTag.Value.StartSegment) {
        // Takes the next sequence index through pushSegment, which is why ResetWorld restores
        // sequenceIDX afterwards.
        GameObject startTemplate = TemplateForTag(segmentTag);
        WorldSegment startSegment = generateWorldSegmentFromTemplate(startTemplate).GetComponent<WorldSegment>();
        pushSegment(startSegment);
    }

    /// <summary>
    /// For each checkpoint message trigger, disables that trigger's collider and deactivates every
    /// checkpoint element under the segment. The deactivation repeats once per checkpoint trigger
    /// found.
    /// </summary>
    void RemoveCheckpointFromSegment(WorldSegment segment) {
        MessageEventTrigger[] eventTriggers = segment.GetComponentsInChildren<MessageEventTrigger>();
        foreach (MessageEventTrigger eventTrigger in eventTriggers) {
            if (eventTrigger.messageEvent.messageTag == MessageEvent.tagCheckpoint) {
                Collider collider = eventTrigger.GetComponentInChildren<Collider>();
                if (collider != null)
                {
                    collider.enabled = false;
                }

                List<GameElementInstance> children = segment.transform.GetChildrenWithType(GameElementTypeValue.Checkpoint);
                foreach(GameElementInstance child in children)
                {
                    if (child.gameObject != null)
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// The lazy getter calls this only while the cache is null. Templates themselves are loaded one
    /// by one in TemplateForTag.
    /// </summary>
    private void LoadTemplates()
    {
        _templateDictionary = new Dictionary<WorldSegmentTag.Value, GameObject>();
    }

    /// <summary>
    /// Lane 1 returns 0.55 (0.75 - 0.2), lane 2 returns 1.5, lane 3 returns 2.45 (2.25 + 0.2), and
    /// any other value returns 0.
    /// </summary>
    public static float xCoordinateForLane(int lane)
    {
        float laneWidth = 0.75f;
        float epsilon = 0.2f;
        float laneCenter = 0;

        if (lane == 1) {
            laneCenter = laneWidth - epsilon;
        }
        else if (lane == 2) {
            laneCenter = 2 * laneWidth;
        }
        else if (lane == 3) {
            laneCenter = 3 * laneWidth + epsilon;
        }

        return laneCenter;
    }

    public WorldBound boundsForPosition(Vector3 position)
    {
        // Returns the same fixed bounds of 0 to 3 horizontally with a floor at 0.
        return new WorldBound()
        {
            left = 0f,
            right = 3f,
            bottom = 0f
        };
    }
    /// <summary>
    /// Instantiates the segment, rolls its probabilistic elements, and queues it for an
    /// environment. The environment is attached later by GenerateNextEnvironment, not here.
    /// </summary>
    public GameObject generateWorldSegmentFromTemplate(GameObject template)
    {
        GameObject segment = Instantiate(template);
        UpdateElementsWithProbability(segment);
        environmentQueue.Add(segment);
        return segment;
    }

    public void GenerateNextEnvironment(bool force = false)
    {
        // Unforced: allowed while this frame's count is at most instantiationLimit and the last
        // frame's attach time is at most the limit. With a limit of 1, counts 0 and 1 pass, so up
        // to two unforced attaches can happen in one frame.
        bool shouldGenerate = force || !(numInstantiatedCurrentFrame > instantiationLimit || lastFrameInstantiationDuration > frameInstantiationDurationLimit);
        // Segments destroyed while still queued (by a reset or the passed-segment cleanup) are dropped.
        environmentQueue.RemoveAll(queued => queued == null);
        // An empty queue stops the attach even when forced.
        shouldGenerate = shouldGenerate && environmentQueue.Count > 0;

        if (!shouldGenerate) {
            return;
        }

        float startTime = Time.realtimeSinceStartup;

        // Oldest queued segment first, so environments are attached in track order.
        GameObject env = environmentQueue[0];
        float distance = SegmentDistance(PlayerController.Instance().transform.position, env.GetComponent<WorldSegment>());
        AttachEnvironment(env);
        environmentQueue.Remove(env);

        numInstantiatedCurrentFrame++;

        float endTime = Time.realtimeSinceStartup;
        float elapsed = endTime - startTime;
        // Only the time spent attaching is accumulated. LateUpdate moves the total into
        // lastFrameInstantiationDuration for the next frame's throttle check.
        currentFrameInstantiationDuration += elapsed;
    }

    public void AttachEnvironment(GameObject segment)
    {
        WorldSegmentEnvironmentTag simpleEnvironmentTag = Debugging.Instance.launchOptions.simpleEnvironment;
        List<WorldSegmentEnvironmentTag> environmentTags = new List<WorldSegmentEnvironmentTag>();
        WorldSegment worldSegment = segment.GetComponent<WorldSegment>();

        // Uses the segment's own environment list unless the launch options force the simple
        // environment or the segment lists none. In those cases the single simple environment tag
        // is used.
        if (!Debugging.Instance.launchOptions.useSimpleEnvironment && worldSegment.environments != null && worldSegment.environments.Count > 0)
        {
            environmentTags.AddRange(worldSegment.environments);
        }
        else
        {
            environmentTags.Add(simpleEnvironmentTag);
        }

        foreach (WorldSegmentEnvironmentTag environmentTag in environmentTags)
        {
            GameObject template = EnvironmentTemplateForTag(environmentTag.value);
            GameObject environment = Instantiate(template);
            // Each environment is parented to the segment at local zero, so it moves, activates
            // and is destroyed together with the segment.
            environment.transform.SetParent(segment.transform);
            environment.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Produces a baked copy of a segment prefab. The order matters: building elements are expanded
    /// first, then colliders on the ignore-all layer are disabled, and RemoveEmptyObjects then
    /// deletes those disabled colliders along with other editor-only parts.
    /// </summary>
    public static GameObject BakedWorldSegment(GameObject inputSegment)
    {
        // Duplicate and go around calling InstantiateWorldElement on all children
        GameObject gameObject = Instantiate(inputSegment);

        // Copy over componenents to new root
        WorldSegment originalWorldSegment = inputSegment.GetComponent<WorldSegment>();
        // Presumably places the source's WorldSegment component, with its settings, on the copy's
        // root.
        CopyComponentHelper.CopyComponent(originalWorldSegment, gameObject);

        InstantiateWorldElement(gameObject, null);
        DisableInactiveBoundingBoxes(gameObject);
        RemoveEmptyObjects(gameObject);
        OptimizeSegment(gameObject);
        return gameObject;
    }

    /// <summary>
    /// Same pipeline as BakedWorldSegment, but for environments. Optimizing as a side environment
    /// also strips most colliders and enemy controllers.
    /// </summary>
    public static GameObject BakedEnvironment(GameObject inputEnvironment)
    {
        // Duplicate and go around calling InstantiateWorldElement on all children
        GameObject gameObject = Instantiate(inputEnvironment);

        // Copy over componenents to new root
        WorldEnvironment originalEnvironment = inputEnvironment.GetComponent<WorldEnvironment>();
        CopyComponentHelper.CopyComponent(originalEnvironment, gameObject);

        InstantiateWorldElement(gameObject, null);
        DisableInactiveBoundingBoxes(gameObject);
        RemoveEmptyObjects(gameObject);
        OptimizeSegment(gameObject, true);
        return gameObject;
    }

    public static void RemoveEmptyObjects(GameObject parent)
    {
        // Children with these exact names are deleted at every depth.
        List<string> namesToRemove = new List<string>() {
            "ZCamera", "ZLamp", "Camera", "Lamp"
        };

        foreach (string name in namesToRemove)
        {
            List<Transform> cameras = parent.transform.FindChildrenByName(name);
            foreach (Transform t in cameras)
            {
                GameObject.DestroyImmediate(t.gameObject);
            }
        }

        // Remove freeze transforms - they're a reserved keyword name that won't get removed by the editor automoatically.
        FreezeTransformInEditor[] freezeComponents = parent.transform.GetComponentsInChildren<FreezeTransformInEditor>(true);
        foreach (FreezeTransformInEditor freezeTransformInEditor in freezeComponents)
        {
            GameObject.DestroyImmediate(freezeTransformInEditor);
        }

        HumanAppearanceController[] humanComponents = parent.transform.GetComponentsInChildren<HumanAppearanceController>(true);
        foreach (HumanAppearanceController humanAppearanceController in humanComponents)
        {
            GameObject.DestroyImmediate(humanAppearanceController);
        }

        Collider[] colliders = parent.GetComponentsInChildren<Collider>(true);
        foreach(Collider collider in colliders) {
            if (!collider.enabled) {
                GameObject.DestroyImmediate(collider);
            }
        }

        // The transform list is captured before deletion. Destroying an inactive parent also
        // destroys its children, and the null checks skip those entries when they come up later in
        // the array.
        Transform[] transforms = parent.transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in transforms)
        {
            if (t != null && t.gameObject != null && !t.gameObject.activeSelf)
            {
                GameObject.DestroyImmediate(t.gameObject);
            }
        }
    }

    public static void OptimizeSegment(GameObject segment, bool sideEnvironment = false)
    {
        // Without the true flag, these lookups skip inactive children. Inactive objects have
        // already been removed during baking.
        SkinnedMeshRenderer[] skinnedMeshRenderers = segment.GetComponentsInChildren<SkinnedMeshRenderer>();
        int numCulled = 0;
        foreach (SkinnedMeshRenderer smr in skinnedMeshRenderers)
        {
            // Stops skinned meshes from updating while offscreen.
            if (smr.updateWhenOffscreen == true)
            {
                smr.updateWhenOffscreen = false;
                numCulled++;
            }
        }

        MeshRenderer[] meshRenderers = segment.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in meshRenderers)
        {
            mr.receiveShadows = false;
            mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        WorldBuildingAlignment[] worldBuildingAlignments = segment.GetComponentsInChildren<WorldBuildingAlignment>(true);
        foreach (WorldBuildingAlignment alignment in worldBuildingAlignments)
        {
            // Final update before destorying component
            if (alignment.enabled)
            {
                // Enabled alignments run one last editor update so their result is kept before the
                // component is destroyed.
                alignment.EditorUpdate();
            }

            GameObject.DestroyImmediate(alignment);
            numCulled++;
        }

        // Then remove the rest of the boundhandlers
        WorldSegmentBoundsUpdater [] worldSegmentBoundsUpdaters = segment.GetComponentsInChildren<WorldSegmentBoundsUpdater>(true);
        foreach (WorldSegmentBoundsUpdater updater in worldSegmentBoundsUpdaters)
        {
            GameObject.DestroyImmediate(updater);
            numCulled++;
        }

        if (sideEnvironment) {
            Collider[] colliders = segment.GetComponentsInChildren<Collider>();

            // Side environments keep only colliders on the floor and pit layers. Every other
            // collider and every enemy controller is removed.
            int floorLayerValue = LayerMask.NameToLayer(Layers.floor);
            int pitLayerValue = LayerMask.NameToLayer(Layers.pit);
            EnemyController[] enemyControllers = segment.GetComponentsInChildren<EnemyController>();

            foreach (Collider col in colliders) {
                if (col.gameObject.layer != floorLayerValue && col.gameObject.layer != pitLayerValue) {
                    GameObject.DestroyImmediate(col);
                }
            }

            foreach (EnemyController enemyController in enemyControllers) {
                GameObject.DestroyImmediate(enemyController);
            }
        }

        Animator[] animators = segment.GetComponentsInChildren<Animator>();
        foreach(Animator animator in animators) {
            // Animators with no controller are removed; the others are logged and kept.
            if (animator.runtimeAnimatorController == null) {
                GameObject.DestroyImmediate(animator);
            } else{
                Debug.Log(animator.runtimeAnimatorController);
            }
        }

        GameElementInstance[] gameElements = segment.GetComponentsInChildren<GameElementInstance>();
        foreach (GameElementInstance gameElement in gameElements)
        {
            // An element with probability exactly 1 always appears, so its instance component has
            // no roll left to make and is dropped.
            if (gameElement.probability == 1)
            {
                GameObject.DestroyImmediate(gameElement);
            }
        }
    }

    private static void DisableInactiveBoundingBoxes(GameObject parent)
    {
        Collider[] allColliders = parent.GetComponentsInChildren<Collider>();
        // Colliders on the ignore-all layer are disabled here and destroyed afterwards by
        // RemoveEmptyObjects.
        int ignoreAllValue = LayerMask.NameToLayer(Layers.ignoreAll);
        foreach (Collider collider in allColliders)
        {
            if (collider.gameObject.layer == ignoreAllValue)
            {
                collider.enabled = false;
            }
        }
    }

    // This gets a chance to roll, if it does it instantiates the random element and destroys itself (GameObject element).
    private static void UpdateElementsWithProbability(GameObject parent)
    {
        // Run on every newly instantiated segment, so each copy rolls its own element layout.
        GameElementInstance[] gameElements = parent.GetComponentsInChildren<GameElementInstance>();

        foreach (GameElementInstance gameElement in gameElements)
        {
            // Regardless of if its a nested element or not
            if (gameElement.probability < 1)
            {
                // Random.value lies in [0, 1]. For example, probability 0.3 with a roll of 0.5
                // deactivates the element, while a roll of 0.2 keeps it active. Elements with
                // probability 1 or more are never rolled.
                if (gameElement.probability < Random.value)
                {
                    gameElement.gameObject.SetActive(false);
                }
                else
                {
                    gameElement.gameObject.SetActive(true);
                }
            }

            if (gameElement.gameElementProperties.isRandomizedElement)
            {
                // If it is randomized - normally this would take place in instantiate, however we're baking the world so we need to do work up front.
                GameObject actualElement = PrefabFetcher.Instance.prefabForGameObjectTemplate(gameElement.gameElementProperties, true);
                // The chosen prefab is placed under the same parent at the same world position.
                // The placeholder is deactivated and its GameElementInstance component destroyed,
                // while its GameObject is kept.
                GameObject newElement = Instantiate(actualElement);
                GameElementInstance instance = newElement.GetOrAddComponent<GameElementInstance>();
                instance.gameElementProperties = gameElement.gameElementProperties;

                newElement.transform.SetParent(gameElement.transform.parent);
                newElement.transform.position = gameElement.transform.position;
                gameElement.gameObject.SetActive(false);
                Destroy(gameElement);
            }
        }
    }

    /// <summary>
    /// Recursively replaces every WorldBuildingElement placeholder with a fresh object that holds
    /// the prefab instance or, for composites, an empty holder. The replacement is parented under
    /// the parent passed in, and the placeholder object is deleted after its children are
    /// processed.
    /// </summary>
    private static void InstantiateWorldElement(GameObject gameObject, Transform parent)
    {
        // Check if this game object has a WorldBuildingElement attached to it
        // if it is, instantiate the act

        WorldBuildingElement buildingElement = gameObject.GetComponent<WorldBuildingElement>();
        Transform compositeParent = gameObject.transform;

        if (buildingElement != null)
        {
            // The new root copies the placeholder's world position, rotation, scale and name, so
            // the replacement lands where the placeholder was.
            GameObject rootObjectToParent = new GameObject();
            rootObjectToParent.transform.SetParent(parent);
            rootObjectToParent.transform.position = buildingElement.transform.position;
            rootObjectToParent.transform.rotation = buildingElement.transform.rotation;
            rootObjectToParent.transform.localScale = buildingElement.transform.localScale;
            rootObjectToParent.transform.name = buildingElement.transform.name;

            GameObject templateForElement = null;
            GameObject actualElementToInstantiate = null;
            if (buildingElement.gameElementProperties.isCompositeElement) {
                // If it's composite - we're using this object only to track elements that can be chosen randomly.
                // There is no direct template, so there's actually no game element - it's meant to be deleted.
                actualElementToInstantiate = new GameObject();
                actualElementToInstantiate.transform.name = gameObject.transform.name;
            }
            else {
                templateForElement = PrefabFetcher.Instance.prefabForGameObjectTemplate(buildingElement.gameElementProperties, true);
                // When no prefab is found, only the empty root is left for this element.
                if (templateForElement != null)
                    {
                    actualElementToInstantiate = Instantiate(templateForElement);
                }
            }
            
            if (actualElementToInstantiate != null)
            {
                WorldElementAnimation worldElementAnimation = buildingElement.GetComponent<WorldElementAnimation>();
                if (worldElementAnimation != null)
                {
                    // Animation settings move to the new element, and the trigger reference is
                    // refreshed against the copy.
                    WorldElementAnimation copy = CopyComponentHelper.CopyComponent(worldElementAnimation, actualElementToInstantiate);
                    copy.UpdateTriggerReference();
                }

                GameElementInstance instance = actualElementToInstantiate.AddComponent<GameElementInstance>();
                instance.probability = buildingElement.probability;
                instance.gameElementProperties = buildingElement.gameElementProperties;
                instance.transform.SetParent(rootObjectToParent.transform, false);
                instance.transform.localPosition = new Vector3(0, 0, 0);

                if (buildingElement.gameElementProperties.isCompositeElement) {
                    // For composites, children are expanded under the holder instance rather than
                    // under this object, so the holder groups the candidates it tracks.
                    compositeParent = instance.transform;
                }
            }
        }

        int numChildren = gameObject.transform.childCount;
        // Children are snapshotted first because the recursion destroys and reparents objects,
        // which changes childCount and indices during the loop.
        List<Transform> children = new List<Transform>();
        for(int i = 0; i < numChildren; i++) {
            children.Add(gameObject.transform.GetChild(i));
        }

        for (int i = 0; i < numChildren; i++)
        {
            Transform child = children[i];
            InstantiateWorldElement(child.gameObject, compositeParent);
        }

        if (buildingElement != null && buildingElement.gameObject != null)
        {
            // Destroying the placeholder object also destroys anything still parented under it.
            GameObject.DestroyImmediate(buildingElement.gameObject);
        }
    }

    void pushSegment(WorldSegment segment)
    {
        // Each segment carries its plan index. UpdatePlayerSegment reads it back when the player
        // enters the segment.
        segment.sequenceIDX = sequenceIDX;
        sequenceIDX += 1;

        // Align to last segment
        if (segments.Count > 0)
        {
            WorldSegment lastSegment = segments[segments.Count - 1];
            bool needsReset = false;
            // The previous segment may have been deactivated for being past draw distance. It is
            // switched on only for the alignment and then switched back off.
            if (!lastSegment.isActiveAndEnabled)
            {
                needsReset = true;
                lastSegment.gameObject.SetActive(true);
            }

            // Moves the new segment so its collider's minimum z meets the previous segment's
            // maximum z, which gives a gapless track.
            JAAlignUsingColliders.AlignWithCollider(segment.transform, 
                                                    ColliderAlignmentTag.Value.zMin, 
                                                    lastSegment.GetBoundingCollider(),
                                                    ColliderAlignmentTag.Value.zMax);
            
            if (needsReset)
            {
                lastSegment.gameObject.SetActive(false);
            }
        } else {
            // The very first segment requests an environment attach immediately, subject to the
            // throttle.
            GenerateNextEnvironment();
        }


        segments.Add(segment);
        // Parenting happens after alignment, and all segments share the world container.
        segment.transform.SetParent(world.transform);

        EnterWorldSegmentTrigger.SetUp(segment);

        WorldSegmentTag.Value segmentTag = segment.GetSegmentTag();
        sessionSegmentTags.Add(segmentTag);
        allSegmentTags.Add(segmentTag);
    }

    /// <summary>
    /// Runs while the component is enabled. It checks every frame when the end of the track is
    /// within draw distance and otherwise sleeps for the configured interval, on top of the
    /// per-frame checks in LateUpdate.
    /// </summary>
    private System.Collections.IEnumerator CheckUpdateWorld()
    {
        while (true)
        {
            bool shouldCheckUpdates = ShouldCheckForUpdate();
            if (segments.Count > 0 && shouldCheckUpdates)
            {
                UpdateWorld(PlayerController.Instance().transform.position, false);
            }

            // Only updating world periodically so we're not doing all the stuff below on every last update
            if (shouldCheckUpdates && !LastSegmentWithinDrawDistance(PlayerController.Instance().transform.position))
            {
                yield return new WaitForSeconds(GameVariables.Instance.performance.worldUpdateInterval);
            }

            yield return null;
        }
    }

    void LateUpdate()
    {
        if (ShouldCheckForUpdate())
        {
            Vector3 playerPosition = PlayerController.Instance().transform.position;
            // The distance is negative when the player is past the far end of the last segment.
            float distanceToLastSegment = DistanceFromLastSegment(playerPosition);
            if (LastSegmentWithinDrawDistance(playerPosition))
            {
                if (distanceToLastSegment < 0) {
                    // Player is running out of track - move the playter forward
                    playerPosition.z += (2 * distanceToLastSegment);
                    PlayerController.Instance().transform.position = playerPosition;
                }
                UpdateWorld(PlayerController.Instance().transform.position, false);
            }
        }

        // Attaches at most one queued environment per call. The counters are then rolled over so
        // the next frame's throttle sees this frame's totals.
        GenerateNextEnvironment();
        numInstantiatedLastFrame = numInstantiatedCurrentFrame;
        numInstantiatedCurrentFrame = 0;
        lastFrameInstantiationDuration = currentFrameInstantiationDuration;
        currentFrameInstantiationDuration = 0.0f;
    }

    private bool ShouldCheckForUpdate()
    {
        // True while the player is playing and updates are not paused, and either no test sequence
        // is running or the running one loops.
        return PlayerController.Instance().IsPlaying && !PauseUpdateCheck && (!RunningTestWorldSequence() || (RunningTestWorldSequence() && Debugging.Instance.enabledSequence.loops));
    }

    private void DestroyAllSegments()
    {
        foreach (WorldSegment segment in segments)
        {
            // Destroyed objects compare equal to null from the next frame on, and
            // GenerateNextEnvironment uses that to drop them from the queue.
            GameObject.Destroy(segment.gameObject);
        }
        segments.Clear();
    }

    private float SegmentDistance(Vector3 playerPosition, WorldSegment segment)
    {
        if (segment != null) {
            // Distance from the player to the segment's far edge. It is positive while that edge
            // is still ahead and negative once the player has passed it. With no segment it is
            // infinity, so nothing counts as within draw distance.
            return segment.GetBoundingCollider().bounds.max.z - playerPosition.z;
        } else {
            return float.PositiveInfinity;
        }
    }

    private bool LastSegmentWithinDrawDistance(Vector3 playerPosition) {
        bool shouldExtend = false;

        // Main thread issue.
        float drawDistance = GameVariables.Instance.performance.drawDistance;
        shouldExtend = DistanceFromLastSegment(playerPosition) < drawDistance;

        return shouldExtend;
    }

    /// <summary>
    /// Culls passed segments, reactivates segments coming into draw distance, then appends segments
    /// until the end of the track is far enough ahead.
    /// </summary>
    private void UpdateWorld(Vector3 playerPosition, bool firstLevelLoad = true)
    {
        // Destroy segments that are too far behind player
        HashSet<WorldSegment> segmentsToRemove = new HashSet<WorldSegment>();
        foreach (WorldSegment segment in segments)
        {
            float distance = SegmentDistance(playerPosition, segment);
            // A segment whose far edge is more than destroyPassedDistance behind the player is
            // removed.
            if (distance < -GameVariables.Instance.performance.destroyPassedDistance)
            {
                segmentsToRemove.Add(segment);
            } 
            else if (distance < GameVariables.Instance.performance.drawDistance && !segment.gameObject.activeSelf)
            {
                segment.gameObject.SetActive(true);
            }
            
        }

        // Removed from the list before destruction, so later steps in this call no longer see
        // these segments.
        segments.RemoveAll(x => segmentsToRemove.Contains(x));

        foreach (WorldSegment segment in segmentsToRemove)
        {
            GameObject.Destroy(segment.gameObject);
        }

        bool shouldExtend = LastSegmentWithinDrawDistance(playerPosition);

        bool shouldAddNewSegment = false;
        if (segments == null || segments.Count == 0) {
            shouldAddNewSegment = true;
        } else if (shouldExtend) {
            shouldAddNewSegment = true;
        }

        while (shouldAddNewSegment)
        {
            if (RunningTestWorldSequence())
            {
                AddSegmentsLoopingTestSequence();
            }
            else
            {
                AddSegmentRandomized();
            }

            // The just-pushed segment, whose far edge decides whether the loop continues.
            WorldSegment segment = LastSegment();

            float distance = SegmentDistance(playerPosition, segment);

            if (distance > GameVariables.Instance.performance.drawDistance) {
                // Segments built beyond draw distance start inactive and are switched on by the
                // cull pass once the player gets close enough.
                segment.gameObject.SetActive(false);
            }

            // In the editor with fast load, a first load adds just one segment per call.
            if (Application.isEditor && firstLevelLoad && Debugging.Instance.launchOptions.fastLoad) {
                shouldAddNewSegment = false;
            }
            else if (firstLevelLoad) {
                // A first load keeps building until the track reaches preloadDistance, forcing
                // each queued environment to attach past the throttle.
                shouldAddNewSegment = distance < GameVariables.Instance.performance.preloadDistance;
                GenerateNextEnvironment(true);
            } else {
                // During play, building stops once the newest segment's far edge is at least
                // distanceBuffer ahead.
                shouldAddNewSegment = distance < GameVariables.Instance.performance.distanceBuffer;
            }
        }
    }

    private void AddSegmentRandomized()
    {
        GenerateSegmentsIfNecessary();
        // GenerateSegmentsIfNecessary keeps the plan well ahead, so this index lies within the
        // plan.
        WorldSegmentTag.Value segmentTag = segmentSequence[sequenceIDX];
        GameObject segmentData = SegmentForTag(segmentTag);
        pushSegment(segmentData.GetComponent<WorldSegment>());
    }

    private void AddSegmentsLoopingTestSequence()
    {
        TestWorldSequence testSequence = Debugging.Instance.enabledSequence;
        // Appends the whole test sequence on each call, which is how a looping sequence repeats.
        LoadSegmentSequence(testSequence.sequence.ToValueArray());
    }

    private GameObject TemplateForTag(WorldSegmentTag.Value tag)
    {
        GameObject output = null;
        // A missing or null cache entry triggers a load, so a tag whose prefab fails to load is
        // retried on its next lookup.
        templateDictionary.TryGetValue(tag, out output);
        if (output == null)
        {
            // The path comes from the tag, and the prefab is cached under that tag.
            string path = ResourcePaths.PathForSegment(tag, false);
            output = ResourceLoader.LoadPrefab(path);
            templateDictionary[tag] = output;
        }

        return output;
    }

    /// <summary>
    /// Same lazy cache as TemplateForTag, but for environment prefabs.
    /// </summary>
    private GameObject EnvironmentTemplateForTag(WorldSegmentEnvironmentTag.Value tag)
    {
        GameObject output = null;
        environmentTemplateDictionary.TryGetValue(tag, out output);
        if (output == null)
        {
            string path = ResourcePaths.PathForEnvironment(tag, false);
            output = ResourceLoader.LoadPrefab(path);
            environmentTemplateDictionary[tag] = output;
        }

        return output;
    }

    /// <summary>
    /// Builds a live segment with its elements rolled and its environment queued.
    /// </summary>
    private GameObject SegmentForTag(WorldSegmentTag.Value tag)
    {
        GameObject template = TemplateForTag(tag);
        GameObject newSegment = generateWorldSegmentFromTemplate(template);
        return newSegment;
    }

    private void LoadSegmentSequence(WorldSegmentTag.Value[] sequence)
    {
        // Pushes every tag in order, aligning each segment to the one before it.
        foreach (WorldSegmentTag.Value tag in sequence)
        {
            GameObject newSegment = SegmentForTag(tag);
            pushSegment(newSegment.GetComponent<WorldSegment>());
        }
    }

    private WorldSegment LastSegment()
    {
        // Null when no segments exist. SegmentDistance then yields infinity.
        if (segments != null && segments.Count > 0)
        {
            return segments[segments.Count - 1];
        }

        return null;
    }

    private float DistanceFromLastSegment(Vector3 playerPosition)
    {
        // This is what decides extension: the track grows while the result is below the draw
        // distance.
        return SegmentDistance(playerPosition, LastSegment());
    }
}
