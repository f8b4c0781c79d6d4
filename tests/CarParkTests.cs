/*
 * Each test resets the static engine and, except the camera test, rebuilds the example's scene
 * with seed 7. It then advances the scene in FrameTime steps and checks object state or, in the
 * last test, the lines Example.Run prints. As the engine, input and random source are static, the
 * assembly attribute stops tests running in parallel and sharing them. CarAtCenterRoad prepares
 * the single car that the three parking tests follow.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scripts run as the engine runs them: frames of the stand-in, in the example's scene.
public class CarParkTests
{
    static void Frames(float seconds)
    {
        // The 0.01 margin keeps float drift from adding a step: Frames(1.9f) runs 19 steps and
        // Frames(1.1f) 11.
        for (float time = 0; time < seconds - 0.01f; time += Example.FrameTime)
        {
            Engine.Step(Example.FrameTime);
        }
    }

    static CarSpawner Scene()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Example.Build();
        return GameObject.FindGameObjectWithTag("CarManager").GetComponent<CarSpawner>();
    }

    /// <summary>
    /// Index a is Space a, since the tag search keeps the order Build made them in.
    /// </summary>
    static ParkingPlot[] Plots() => GameObject.FindGameObjectsWithTag("ParkingSpace").Select(s => s.GetComponent<ParkingPlot>()).ToArray();

    // One car, spawned after a second and bound for the car park, driven up to CenterRoad while these
    // spaces are taken.
    static CarAI CarAtCenterRoad(params int[] taken)
    {
        var spawner = Scene();
        foreach (var a in taken)
        {
            Plots()[a].In = true;
        }
        // Frames(1.1f) is 11 steps, just past the one second both bounds fix for the first spawn.
        spawner.minTimeBetweenSpawns = spawner.maxTimeBetweenSpawns = 1;
        Frames(1.1f);
        spawner.minTimeBetweenSpawns = spawner.maxTimeBetweenSpawns = 1000;
        var car = GameObject.Find("Car(Clone)").GetComponent<CarAI>();
        car.GoingToCarPark = true;
        Frames(15.5f);
        return car;
    }

    [Fact]
    public void CameraZoomsPansByHeightAndDragsFromWhereTheButtonWentDown()
    {
        Engine.Reset();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 50, 0);
        camera.AddComponent<Camera>();
        var script = camera.AddComponent<CameraScript>();
        script.ScrollSensitivity = script.ArrowSensitivity = script.DragSensitivity = 2;

        Input.mouseScrollDelta = new Vector2(0, 1);
        Engine.Step(0.5f);
        // The drop of 1 matches scroll 1 times sensitivity 2 times the 0.5 s step.
        Assert.Equal(new Vector3(0, 49, 0), camera.transform.position);

        Input.mouseScrollDelta = new Vector2();
        Input.heldKeys.Add(KeyCode.LeftArrow);
        Input.heldKeys.Add(KeyCode.UpArrow);
        Engine.Step(0.5f);
        // Left and Up held together move x negative and z positive by the same amount, with the
        // camera now at height 49.
        Assert.Equal(-9.8f, camera.transform.position.x, 3);
        Assert.Equal(9.8f, camera.transform.position.z, 3);

        Input.heldKeys.Clear();
        camera.transform.position = new Vector3(0, 50, 0);
        Input.heldButtons.Add(0);
        Input.mousePosition = new Vector3(100, 100, 0);
        // The first step with the button held is its down frame, since lastButtons starts empty;
        // the camera must not move then.
        Engine.Step(0.5f);
        Assert.Equal(new Vector3(0, 50, 0), camera.transform.position);
        Input.mousePosition = new Vector3(180, 160, 0);
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        // From (100, 100) to (180, 160) is 80 by 60 pixels, a tenth of the stub camera's 800 by
        // 600 screen on each axis, and x and z are expected to move alike.
        Assert.Equal(-10f, camera.transform.position.x, 3);
        Assert.Equal(-10f, camera.transform.position.z, 3);

        // Scrolling far in stops above the ground, so the pan keeps its direction.
        Input.heldButtons.Clear();
        Input.mouseScrollDelta = new Vector2(0, 1000);
        Engine.Step(0.5f);
        Assert.True(camera.transform.position.y > 0);
    }

    [Fact]
    public void ACarIsSpawnedAfterTheDrawnDelayWithAPaint()
    {
        var spawner = Scene();
        spawner.minTimeBetweenSpawns = spawner.maxTimeBetweenSpawns = 2;
        Frames(1.9f);
        // Frames(1.9f) is 19 steps, one short of the 2 s interval; the 20th step brings the car.
        Assert.Null(GameObject.Find("Car(Clone)"));
        Engine.Step(Example.FrameTime);
        var car = GameObject.Find("Car(Clone)");
        Assert.Equal(new Vector3(-225, 1.1f, 0), car.transform.position);
        Assert.Contains(car.transform.Find("Car").Find("Cube_2_3").gameObject.GetComponent<MeshRenderer>().material, spawner.CarMatts);
    }

    [Fact]
    public void TheBannerShowsTheSpacesLeft()
    {
        Scene().minTimeBetweenSpawns = 1000;
        var text = GameObject.FindGameObjectWithTag("CarText").GetComponent<Text>();
        var plots = Plots();
        // With four spaces, 2 taken leaves 2, 3 taken leaves the singular 1 Space, and 4 taken
        // turns the banner red.
        foreach (var (taken, shown, colour) in new[] { (2, "2 Spaces", Color.white), (3, "1 Space", Color.white), (4, "FULL", Color.red) })
        {
            for (int a = 0; a < plots.Length; a++)
            {
                plots[a].In = a < taken;
            }
            Engine.Step(Example.FrameTime);
            Assert.Equal((shown, colour), (text.text, text.color));
        }
    }

    [Fact]
    public void GroundPlotsAreGreenWhenOwned()
    {
        Scene();
        Engine.Step(Example.FrameTime);
        string Colour(string plot) => GameObject.Find(plot).GetComponent<MeshRenderer>().material.name;
        Assert.Equal(("Green", "Grey", "Green"), (Colour("ParkingGround0"), Colour("ParkingGround1"), Colour("CampingGround1")));
        GameObject.Find("CampingGround1").GetComponent<CampsiteGround>().Owned = false;
        GameObject.Find("ParkingGround1").GetComponent<ParkingGround>().Owned = true;
        Engine.Step(Example.FrameTime);
        Assert.Equal(("Green", "Grey"), (Colour("ParkingGround1"), Colour("CampingGround1")));
    }

    [Fact]
    public void TheLightFollowsTheHour()
    {
        Scene();
        // No hour gives -1, so a pass shows the step wrote the value: hour/12 up to noon, 1/(hour
        // - 12) after, e.g. 0.5 at 6 and 1/6 at 18.
        GameObject.Find("Sun").GetComponent<Light>().intensity = -1;
        Engine.Step(Example.FrameTime);
        float hour = System.DateTime.Now.Hour;
        Assert.Equal(hour <= 12 ? hour / 12 : 1 / (hour - 12), GameObject.Find("Sun").GetComponent<Light>().intensity);
    }

    [Fact]
    public void TheStartSurfacesAreBakedOnTheFirstFrame()
    {
        Scene();
        Engine.Step(Example.FrameTime);
        Assert.All(GameObject.Find("NavMeshBaker").GetComponent<NavMeshBaker>().StartSurfaces, s => Assert.True(s.GetComponent<NavMeshSurface>().built));
    }

    [Fact]
    public void AParkedCarDrivesOffAfterItsStayAndFreesItsSpace()
    {
        var car = CarAtCenterRoad();
        Frames(3);
        Assert.True(car.Stationary);
        car.StartCoroutine(car.ParkingTime(2));
        Frames(1.9f);
        // ParkingTime(2) keeps the agent off through 1.9 s; 0.2 s more passes its 2 s, and then
        // the target is EndRoad and no plot is In.
        Assert.False(car.gameObject.GetComponent<NavMeshAgent>().enabled);
        Frames(0.2f);
        Assert.Equal(GameObject.Find("EndRoad").transform.position, car.Target);
        Assert.DoesNotContain(Plots(), p => p.In);
        Frames(20);
        // The Object operator makes this true once the car is destroyed.
        Assert.True(car.gameObject == null);
    }

    [Fact]
    public void ACarBoundForTheCarParkClaimsTheLastFreeSpace()
    {
        var car = CarAtCenterRoad(3);
        // With only Space3 taken, the car claims Space2, the highest free index.
        Assert.Equal(new[] { false, false, true, true }, Plots().Select(p => p.In));
        Assert.Equal(GameObject.Find("Space2").transform.position, car.Target);
    }

    [Fact]
    public void ACarDrivesThroughToEndRoadWhenNoSpaceIsFree()
    {
        var car = CarAtCenterRoad(0, 1, 2, 3);
        Assert.Equal(GameObject.Find("EndRoad").transform.position, car.Target);
        Frames(8);
        Assert.True(car.gameObject == null);
    }

    [Fact]
    public void TheExampleParksACarAndSeesItsPersonToTheGateAndBack()
    {
        var lines = new List<string>();
        Example.Run(1, 60, lines.Add);
        // The lookahead keeps just car N from the line where a car heads to Space3, so the steps
        // below are checked for that car.
        string car = lines.Select(l => Regex.Match(l, @"car \d+(?= at CenterRoad, to Space3)").Value).First(c => c != "");
        int at = 0;
        foreach (var step in new[] { car + " at CenterRoad, to Space3", "banner \"3 Spaces\" white", car + " parked in Space3", car + " person out",
            car + " person at the gate", car + " person back at the car", car + " leaves, Space3 free", car + " gone at EndRoad" })
        {
            // Each search starts at the previous match, so the steps must appear in this order,
            // though other lines may come between.
            at = lines.FindIndex(at, l => l.EndsWith(step));
            Assert.True(at >= 0, step);
        }
    }
}
