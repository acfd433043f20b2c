/*
 * Tests scenery, traffic and post-processing code inside a simulated engine. Each test builds
 * objects through the shared SceneObjects helper, wires component fields, calls Load, then
 * advances time with EngineHost.Run or Frame and asserts on transforms, active flags and material
 * values. EngineHost.Hold stands in for held keys, and PlayerPrefs seeds stored settings before
 * Load. The last test checks MaterialFactory on its own, without building a scene.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.PostProcessing;
using Xunit;

public class SceneryTests : EngineTest
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test starts with its own object
    /// set.
    /// </summary>
    readonly SceneObjects objects = new SceneObjects();

    /// <summary>
    /// Tagged "Traffic" and given the same objects.Box(…, false) setup as the bus, as opposed to
    /// the true used for the trigger areas.
    /// </summary>
    GameObject Car(float x, float z)
    {
        var car = objects.Add("Car", x: x, z: z, tag: "Traffic");
        objects.Box(car, 1f, false);
        return car;
    }

    /// <summary>
    /// Accepts a window of 0.1 either side, so AssertNear(5f, z) passes for any z from 4.9 to 5.1.
    /// </summary>
    static void AssertNear(float expected, float actual) => Assert.InRange(actual, expected - 0.1f, expected + 0.1f);

    [Fact]
    public void WheelsTurn()
    {
        var wheel = objects.Add<RotateWheel>("Wheel");
        var tyres = objects.Add<RikshaTyreMovement>("Tyres");
        tyres.frontTyre = objects.Add("FrontTyre").transform;
        tyres.BackTyre = objects.Add("BackTyre").transform;
        tyres.frontTyreRikhsa = objects.Add("ShownFront").transform;
        tyres.BackTyreRikhsa = new[] { objects.Add("ShownBackLeft").transform, objects.Add("ShownBackRight").transform };
        // Added inactive so its Unity Awake and OnEnable run only at SetActive(true), after the
        // Rigidbody and renderer below exist.
        var spinner = objects.Add<ExampleWheelController>("SpinningTyre", false);
        spinner.gameObject.AddComponent<Rigidbody>();
        spinner.motionVectorRenderer = spinner.gameObject.AddComponent<Renderer>();
        spinner.motionVectorRenderer.material = new Material(null);
        spinner.acceleration = 1000f;
        spinner.gameObject.SetActive(true);
        objects.Load();
        // Set after Load; the asserts expect the shown tyres to copy these angles, 30 on x and 45
        // on y.
        tyres.frontTyre.eulerAngles = new Vector3(30f, 0f, 0f);
        tyres.BackTyre.eulerAngles = new Vector3(0f, 45f, 0f);
        EngineHost.Hold(KeyCode.UpArrow, true);
        EngineHost.Run(0.06f);

        // 330 is −30 read back in Unity's 0–360 euler range.
        AssertNear(330f, wheel.transform.localEulerAngles.x);
        AssertNear(30f, tyres.frontTyreRikhsa.eulerAngles.x);
        Assert.All(tyres.BackTyreRikhsa, t => AssertNear(45f, t.eulerAngles.y));
        int motion = Shader.PropertyToID("_MotionAmount");
        // Holding up gives 0.25; after switching to down for 0.5 s the value flips to −0.25.
        Assert.Equal(0.25f, spinner.motionVectorRenderer.material.GetFloat(motion));
        EngineHost.Hold(KeyCode.UpArrow, false);
        EngineHost.Hold(KeyCode.DownArrow, true);
        EngineHost.Run(0.5f);
        Assert.Equal(-0.25f, spinner.motionVectorRenderer.material.GetFloat(motion));
    }

    [Fact]
    public void BusEnteringShowsTheCameraButtonAndHidesTheOtherSide()
    {
        // The trigger sits at x = 50 while the bus starts at the origin, outside it.
        var camera = objects.Add("CameraTrigger", x: 50f).AddComponent<switchCamera>();
        objects.Box(camera.gameObject, 4f, true);
        camera.changeCameraButton = objects.Add("CameraButton", false);
        camera.changeCameraButton.AddComponent<Animator>().enabled = false;
        camera.otherSideCollider = objects.Add("OtherSide");
        var bus = objects.Add("Bus", tag: "Bus");
        objects.Box(bus, 2f, false);
        objects.Load();
        // One frame with the bus away from the trigger, so the entry that follows happens in a
        // later frame.
        EngineHost.Frame();
        bus.transform.position = camera.transform.position;
        EngineHost.Frame();

        Assert.True(camera.changeCameraButton.activeSelf);
        Assert.True(camera.changeCameraButton.GetComponent<Animator>().enabled);
        Assert.False(camera.otherSideCollider.activeSelf);
        // After 5.1 s the button is hidden again, but the other side stays hidden until the
        // further 20 s run.
        EngineHost.Run(5.1f);
        Assert.False(camera.changeCameraButton.activeSelf);
        Assert.False(camera.otherSideCollider.activeSelf);
        EngineHost.Run(20f);
        Assert.True(camera.otherSideCollider.activeSelf);
    }

    [Fact]
    public void TrafficStopsNearThePlayersTruckAndGoesOnAfter()
    {
        // The truck starts 100 away and the waypoint is at z = 50, so only the truck's distance
        // changes between the three runs.
        var truck = objects.Add("Truck", z: 100f);
        var car = Car(0f, 0f);
        car.AddComponent<trafficHandler>().trucks = new[] { truck };
        var mover = car.AddComponent<SWS.splineMove>();
        mover.waypoints = new[] { objects.Add("Waypoint", z: 50f).transform };
        objects.Load();
        EngineHost.Run(1f);
        // About 5 units per second: z goes 5, holds at 5 while the truck is at z = 20, then
        // reaches 10 once it returns to 100.
        AssertNear(5f, car.transform.position.z);

        truck.transform.position = new Vector3(0f, 0f, 20f);
        EngineHost.Run(1f);
        AssertNear(5f, car.transform.position.z);
        truck.transform.position = new Vector3(0f, 0f, 100f);
        EngineHost.Run(1f);
        AssertNear(10f, car.transform.position.z);
    }

    [Fact]
    public void NavigationPointsSendCarsOnAndTurnThem()
    {
        // The point is at x = 30 and the next point at x = 80. The slope at x = −30, turned 90° in
        // yaw, contains the rolled car.
        var point = objects.Add("Point", x: 30f).AddComponent<NextDestination>();
        objects.Box(point.gameObject, 4f, true);
        point.nextPoint = objects.Add("NextPoint", x: 80f);
        var nextBox = objects.Box(point.nextPoint, 4f, true);
        var slope = objects.Add("Slope", x: -30f).AddComponent<setXAxisForNavMesh>();
        objects.Box(slope.gameObject, 4f, true);
        slope.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        var sent = Car(0f, 0f);
        sent.AddComponent<NavMeshAgent>();
        sent.AddComponent<DestinationForNavmesh>().destinationPoint = point.gameObject;
        var rolled = Car(-30f, 0f);
        rolled.AddComponent<setZaxisRotaion>();
        objects.Load();
        EngineHost.Run(0.04f);
        Assert.Equal(30f, sent.GetComponent<NavMeshAgent>().destination.x);
        // 345 is −15 on x, with yaw 90 matching the slope's rotation.
        AssertNear(345f, rolled.transform.eulerAngles.x);
        AssertNear(90f, rolled.transform.eulerAngles.y);

        // Reaching the point switches the destination to x = 80 and disables the next point's box
        // until about 1.1 s later.
        sent.transform.position = point.transform.position;
        EngineHost.Run(0.04f);
        Assert.Equal(80f, sent.GetComponent<NavMeshAgent>().destination.x);
        Assert.False(nextBox.enabled);
        sent.transform.position = new Vector3(0f, 0f, 0f);
        EngineHost.Run(1.1f);
        Assert.True(nextBox.enabled);

        // With the slope off, a z roll of 20 still holds at 3.7 s and is back to 0 by 3.9 s, while
        // x stays at 10.
        slope.gameObject.SetActive(false);
        rolled.transform.eulerAngles = new Vector3(10f, 90f, 20f);
        EngineHost.Run(3.7f);
        AssertNear(20f, rolled.transform.eulerAngles.z);
        EngineHost.Run(0.2f);
        AssertNear(0f, rolled.transform.eulerAngles.z);
        AssertNear(10f, rolled.transform.eulerAngles.x);
    }

    [Fact]
    public void SceneryPropsAndWalkers()
    {
        var props = objects.Add<ProbsHandlerScript>("Props");
        props.allProbs = new[] { objects.Add("Rock"), objects.Add("Log"), objects.Add("Tent") };
        var late = objects.Add<FromLevelSix>("FromLevelSix");
        var early = objects.Add<FromLevelSix>("FromLevelSeven");
        // With forestLevelNumber 6, the default instance stays active and the one with upperLimit
        // 6 ends inactive.
        early.upperLimit = 6f;
        var spinner = objects.Add<rotate>("Sign");
        var orbiter = objects.Add<RotateAroundScript>("Bird");
        orbiter.transform.position = new Vector3(10f, 0f, 0f);
        orbiter.target = objects.Add("Tree").transform;
        // At 90 per second around the tree at the origin, one second turns (10, 0, 0) into (0, 0,
        // −10).
        orbiter.speed = 90f;
        var walker = objects.Add<MoveTowardsTarget>("Officer");
        walker.standing = true;
        walker.allTargets = new[] { objects.Add("Seat1", x: 10f).transform, objects.Add("Seat2", z: 10f).transform };
        // Both keys are stored before Load so the components read them at startup.
        PlayerPrefs.SetInt("SelectedTruck", 2);
        PlayerPrefs.SetInt("forestLevelNumber", 6);
        objects.Load();
        EngineHost.Run(1f);

        Assert.Single(props.allProbs, p => p.activeSelf);
        Assert.True(late.gameObject.activeSelf);
        Assert.False(early.gameObject.activeSelf);
        AssertNear(5f, spinner.transform.eulerAngles.y);
        AssertNear(0f, orbiter.transform.position.x);
        AssertNear(-10f, orbiter.transform.position.z);
        Assert.Same(walker.allTargets[1], walker.target);
        // The walker picks the second seat at z = 10 and moves 1 unit toward it in the second.
        AssertNear(1f, walker.transform.position.z);
    }

    [Fact]
    public void PostProcessingMaterialsAreMadeOncePerShader()
    {
        // Registers the shader so that Get can find it; the "Missing" name is never registered.
        EngineHost.AddShader("Hidden/Post FX/Bloom");
        var factory = new MaterialFactory();
        var bloom = factory.Get("Hidden/Post FX/Bloom");

        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Missing"));
        factory.Dispose();
        // Unity's bool conversion is false for a destroyed object, so Dispose destroyed the cached
        // material and the next Get builds a new one.
        Assert.False(bloom);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }
}
