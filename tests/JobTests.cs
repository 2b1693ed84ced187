// One test a job of ../shared/JOBS.md, on the example's scene, driven frame by frame.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The stand-in has one scene, and the scripts keep static singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so every test starts from a freshly built scene.
/// </summary>
public class JobTests
{
    readonly SpiderMover spider;
    readonly Joystick joy;

    public JobTests()
    {
        // The scene, the pending Invokes and the frame count are static, so they are cleared
        // first. Without this, the objects from earlier tests would stay in the scene, and due
        // times would not start again at 0.
        Engine.Clear();
        Example.BuildScene();
        // Set by the spider's Awake during BuildScene.
        spider = SpiderMover.Instance;
        joy = spider.Joy;
    }

    static GameObject Find(string name) => GameObject.Find(name);

    static void Run(int frames)
    {
        for (; frames > 0; frames--) Engine.Frame();
    }

    static void Enter(string trigger, string other) => Find(trigger).SendMessage("OnTriggerEnter", Find(other).GetComponent<Collider>());

    static PointerEventData Finger(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

    /// <summary>
    /// Passes when the two points lie less than 1e-4 apart.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-4f, $"expected {expected}, got {actual}");

    [Fact]
    public void JoystickSteersTheSpiderAndTheCameraFollows()
    {
        // The finger is 25 above the joystick's position of (100, 100). Two FixedUpdates at Speed
        // 0.05 reach z = 0.05 only if Direction is (0, 0.5), so this offset counts as half the
        // full length.
        joy.OnPointerDown(Finger(100f, 125f));
        Run(2);
        Near(new Vector3(0f, 0f, 0.05f), spider.transform.position);
        Transform camera = Find("camera").transform, point = spider.CameraPoint;
        // CameraFollow puts the camera 3.08 behind along the spider's forward, which is still +z,
        // and 0.34 up.
        Near(point.position + new Vector3(0f, 0.34f, -3.08f), camera.position);
        // LookAt must turn the camera's forward to the unit vector from the camera to the point.
        Near((point.position - camera.position) * (1f / Vector3.Distance(point.position, camera.position)), camera.forward);

        joy.OnDrag(Finger(400f, 100f));
        // An offset of 300 along x still gives exactly (1, 0), so Direction is capped at length 1.
        Assert.Equal(new Vector2(1f, 0f), joy.Direction);
        // With Use off, FixedUpdate doesn't move the spider, although Direction is (1, 0).
        joy.Use = false;
        Run(1);
        Near(new Vector3(0f, 0f, 0.05f), spider.transform.position);
        joy.Use = true;
        // After release the spider stays put, so releasing must stop the movement.
        joy.OnPointerUp(Finger(400f, 100f));
        Run(1);
        Near(new Vector3(0f, 0f, 0.05f), spider.transform.position);
    }

    [Fact]
    public void OnlyABuildingStopsTheSpider()
    {
        // The lava's collider has the default tag, so the sensor must not stop the spider; the
        // building's collider is tagged Build.
        Enter("sensor", "lava");
        Assert.True(spider.MoveCan);
        Enter("sensor", "building");
        Assert.False(spider.MoveCan);
        // Leaving the building does not give movement back, and the spider stays at the origin
        // while the finger pushes.
        Find("sensor").SendMessage("OnTriggerExit", Find("building").GetComponent<Collider>());
        joy.OnPointerDown(Finger(100f, 150f));
        Run(1);
        Assert.False(spider.MoveCan);
        Near(Vector3.zero, spider.transform.position);
    }

    [Fact]
    public void LavaHurtsOnlyThePlayerOncePerEntry()
    {
        // Ten frames inside the lava cost 1 health only, and the building entering the lava costs
        // nothing.
        Enter("lava", "spider");
        Run(10);
        Enter("lava", "building");
        Assert.Equal(99, spider.Health);
    }

    [Fact]
    public void ADangerZoneShowsTheDamagerThenHurts()
    {
        GameObject damager = Interface.Instance.Damager;
        Random.InitState(0);
        // A building entering the zone must neither show the overlay nor cause harm.
        Enter("zone", "building");
        Enter("zone", "spider");
        Assert.True(damager.activeSelf);
        // 49 frames are 0.98 s; the damage comes on the 50th frame, at 1 s, and the overlay goes
        // with it.
        Run(49);
        Assert.Equal(100, spider.Health);
        Run(1);
        Assert.Equal(99, spider.Health);
        Assert.False(damager.activeSelf);

        // A seed whose first Range(0, 5) is 0: the 1-in-5 branch.
        Random.InitState(64);
        Enter("zone", "spider");
        // In this branch the overlay stays hidden, and 60 frames (1.2 s) bring no damage.
        Assert.False(damager.activeSelf);
        Run(60);
        Assert.Equal(99, spider.Health);
    }

    [Fact]
    public void TheHelicopterLiftsTheSpiderAndLetsItGo()
    {
        GameObject heli = Find("heli");
        LineRenderer rope = heli.GetComponent<LineRenderer>();
        Transform body = spider.transform;
        // Switching the helicopter on places it at (100, 185, 100), hands it the camera at
        // distance 10 and height 5, and turns the joystick off.
        heli.SetActive(true);
        Near(new Vector3(100f, 185f, 100f), heli.transform.position);
        Assert.Same(heli.transform, spider.CameraFollow.target);
        Assert.Equal((10f, 5f), (spider.CameraFollow.distance, spider.CameraFollow.height));
        Assert.False(joy.Use);

        // Capped at 2000 frames (40 s), so a pickup that never happens fails the next assertion
        // instead of hanging the test.
        for (int n = 0; body.parent == null && n < 2000; n++) Run(1);
        Assert.Same(heli.transform, body.parent);
        Assert.True(body.GetComponent<Rigidbody>().isKinematic);
        Assert.True(System.Math.Abs(heli.transform.position.x - body.position.x) <= 1f);
        float heliY = heli.transform.position.y, spiderY = body.position.y;
        Run(1);
        // In one frame the helicopter climbs 0.1 and the carried spider 0.16. The rope's end
        // matches the spider's height from before that frame.
        Assert.Equal(heliY + 0.1f, heli.transform.position.y, 3);
        Assert.Equal(spiderY + 0.16f, body.position.y, 3);
        Near(new Vector3(body.position.x, spiderY, body.position.z), rope.GetPosition(1));

        // 50 frames after the pickup the camera is back on CameraPoint; the spider is let go
        // within the next 60.
        Run(49);
        Assert.Same(spider.CameraPoint, spider.CameraFollow.target);
        Run(60);
        Assert.Null(body.parent);
        Near(Vector3.zero, rope.GetPosition(0));
        Run(1);
        Assert.Null(body.parent);
        // After 300 more frames the helicopter is off and all it changed is restored: joystick,
        // camera settings, a non-kinematic body and a rope of two zero points.
        Run(300);
        Assert.False(heli.activeSelf);
        Assert.Null(body.parent);
        Assert.False(body.GetComponent<Rigidbody>().isKinematic);
        Assert.True(joy.Use);
        Assert.Same(spider.CameraPoint, spider.CameraFollow.target);
        Assert.Equal((3.08f, 0.34f), (spider.CameraFollow.distance, spider.CameraFollow.height));
        Near(Vector3.zero, rope.GetPosition(0));
        Near(Vector3.zero, rope.GetPosition(1));
    }

    [Fact]
    public void HandlesReshapeTheGround()
    {
        GameObject ground = Find("ground");
        Mesh mesh = ground.GetComponent<MeshFilter>().mesh;
        // One handle child per vertex, named by its index; handle 5 starts at Grid[5].
        Assert.Equal(1024, ground.transform.childCount);
        Near(Example.Grid[5], Find("5").transform.localPosition);

        Find("5").transform.localPosition = new Vector3(1f, 2f, 3f);
        Run(1);
        // A moved handle reaches the mesh after one frame.
        Near(new Vector3(1f, 2f, 3f), mesh.vertices[5]);

        ground.SetActive(false);
        // Switching the ground off removes every handle, and switching it on makes all 1024 again.
        Assert.Equal(0, ground.transform.childCount);
        ground.SetActive(true);
        Assert.Equal(1024, ground.transform.childCount);
    }

    [Fact]
    public void PresetsMakeHolesAndABridge()
    {
        GameObject ground = Find("ground");
        Mesh mesh = ground.GetComponent<MeshFilter>().mesh;
        ground.SendMessage("Set5Hole");
        // After Set5Hole, the collider shares the very same Mesh object as the filter.
        Assert.Same(mesh, ground.GetComponent<MeshCollider>().sharedMesh);
        ground.SendMessage("Set1Bridge");
        Run(1);
        Vector3[] grid = Example.Grid, verts = mesh.vertices;
        // After Set5Hole, then Set1Bridge and one frame, exactly these five vertices differ from
        // Grid. Four of them have z set to 0.00105, and vertex 0 has y set to 0.0033; the
        // comparisons are exact.
        Assert.Equal(new[] { 0, 644, 850, 927, 1022 }, Enumerable.Range(0, 1024).Where(i => verts[i] != grid[i]));
        foreach (int i in new[] { 644, 850, 927, 1022 }) Assert.Equal(grid[i] with { z = 0.00105f }, verts[i]);
        Assert.Equal(grid[0] with { y = 0.0033f }, verts[0]);
    }
}
