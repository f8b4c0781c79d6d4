// The host's part that the Unity engine plays: builds the car park scene in code, runs its frames on the
// stand-in engine and prints what happens. Arguments: a seed and a number of seconds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Seconds per engine step, shared with the tests.
    /// </summary>
    public const float FrameTime = 0.1f;

    public static void Main(string[] args)
    {
        Run(args.Length > 0 ? int.Parse(args[0]) : 1, args.Length > 1 ? float.Parse(args[1]) : 120, Console.WriteLine);
    }

    /// <summary>
    /// Every place sits at height 1.1; only a trigger place gets a collider, and the engine meets
    /// only objects that have one.
    /// </summary>
    static GameObject Place(string name, float x, float z, string tag = "Untagged", bool trigger = false)
    {
        var place = new GameObject(name) { tag = tag };
        place.transform.position = new Vector3(x, 1.1f, z);
        if (trigger)
        {
            place.AddComponent<Collider>().isTrigger = true;
        }
        return place;
    }

    // A prefab with a painted part under it, an agent, a script and a collider.
    static GameObject Prefab<T>(string name, float speed, params string[] path) where T : MonoBehaviour, new()
    {
        var prefab = new GameObject(name);
        var part = prefab.transform;
        // Each name in path nests under the one before: Car, Cube_2_3 gives Car > Car > Cube_2_3,
        // with the renderer on the deepest part, the path Watch walks to read the paint.
        foreach (var child in path)
        {
            var next = new GameObject(child).transform;
            next.parent = part;
            part = next;
        }
        part.gameObject.AddComponent<MeshRenderer>();
        prefab.AddComponent<NavMeshAgent>().speed = speed;
        prefab.AddComponent<T>();
        prefab.AddComponent<Collider>();
        // Out of the scene the prefab is never stepped; only its copies, named with (Clone) added,
        // run.
        Engine.Prefab(prefab);
        return prefab;
    }

    static Material[] Materials(params string[] names) => names.Select(n => new Material(n)).ToArray();

    public static void Build()
    {
        Place("CenterRoad", 0, 0, trigger: true);
        Place("EndRoad", 100, 0, trigger: true);
        Place("Detector", 0, 10, trigger: true).AddComponent<DetectionForCars>();
        Place("OpeningCampsite", -30, 25, trigger: true);
        // Space0 to Space3 are made in order at z 20 to 35, so finding them by tag returns them in
        // that order.
        for (int a = 0; a < 4; a++)
        {
            Place("Space" + a, 0, 20 + 5 * a, "ParkingSpace", true).AddComponent<ParkingPlot>();
        }

        var cars = Place("CarManager", -230, 0, "CarManager").AddComponent<CarSpawner>();
        cars.Car = Prefab<CarAI>("Car", 15, "Car", "Cube_2_3");
        cars.CarMatts = Materials("Red", "Blue", "Silver");
        cars.minTimeBetweenSpawns = 1;
        cars.maxTimeBetweenSpawns = 4;
        var people = Place("PersonManager", -40, 25, "PersonManager").AddComponent<PersonSpawner>();
        people.Person = Prefab<PersonAI>("Person", 5, "Body");
        people.Materials = Materials("Orange", "Teal", "Purple");
        var banner = Place("Banner", 0, -10, "CarText");
        banner.AddComponent<Text>();
        banner.AddComponent<CarParkBanner>();

        var camera = Place("Main Camera", 0, 0, "MainCamera");
        camera.transform.position = new Vector3(0, 50, 0);
        camera.AddComponent<Camera>();
        var view = camera.AddComponent<CameraScript>();
        view.ScrollSensitivity = view.DragSensitivity = view.ArrowSensitivity = 2;
        Place("Sun", 0, 0).AddComponent<Light>().gameObject.AddComponent<LightToDay>();

        Material green = new Material("Green"), grey = new Material("Grey");
        var surfaces = new List<GameObject>();
        for (int a = 0; a < 3; a++)
        {
            var plot = Place("ParkingGround" + a, 20 * a, 60);
            plot.AddComponent<MeshRenderer>();
            var ground = plot.AddComponent<ParkingGround>();
            (ground.Owned, ground.OwnedMat, ground.Grey) = (a == 0, green, grey);
            surfaces.Add(plot);
        }
        var campsite = Place("CampingGround1", -60, 25);
        campsite.AddComponent<MeshRenderer>();
        var camping = campsite.AddComponent<CampsiteGround>();
        (camping.Owned, camping.Green, camping.Grey) = (true, green, grey);
        surfaces.Add(campsite);
        surfaces.ForEach(s => s.AddComponent<NavMeshSurface>());
        Place("NavMeshBaker", 0, 0).AddComponent<NavMeshBaker>().StartSurfaces = surfaces.ToArray();
        var player = Place("PlayerInfo", 0, 0).AddComponent<PlayerInfo>();
        (player.ParkingGround0, player.CampingGround1) = (true, true);
    }

    public static void Run(int seed, float seconds, Action<string> print)
    {
        // Clearing the static scene lets Run and the tests build again from nothing; seeding
        // before any frame makes the scripts' random draws repeat for the same seed.
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
        Build();
        // One frame runs first so every script's Start is called before the light and baked
        // surfaces are printed; hence the clock below starts at one frame.
        Engine.Step(FrameTime);
        var surfaces = GameObject.Find("NavMeshBaker").GetComponent<NavMeshBaker>().StartSurfaces;
        print($"light {GameObject.Find("Sun").GetComponent<Light>().intensity:0.00}; surfaces baked: "
            + string.Join(", ", surfaces.Where(s => s.GetComponent<NavMeshSurface>().built).Select(s => s.name + " " + s.GetComponent<MeshRenderer>().material.name)));

        var cars = new Dictionary<GameObject, int>();
        var said = new HashSet<string>();
        string banner = null;
        for (float time = FrameTime; time < seconds; time += FrameTime)
        {
            // Clones are numbered in the order first seen. A destroyed car stays in the dictionary
            // so Watch can report it, and Destroy has taken it out of the scene, so it is never
            // numbered again.
            foreach (var car in Engine.Scene.Where(o => o.name == "Car(Clone)" && !cars.ContainsKey(o)).ToList())
            {
                cars[car] = cars.Count + 1;
            }
            // HashSet.Add is false for a line already printed, so although Watch repeats all that
            // holds on every frame, each line appears once, at the first frame it holds.
            foreach (var line in cars.SelectMany(car => Watch(car.Key, $"car {car.Value} ")).Where(said.Add))
            {
                print($"{time,6:0.0}s {line}");
            }
            var text = GameObject.FindGameObjectWithTag("CarText").GetComponent<Text>();
            // Printed on every change of text or colour and on the first frame, as the null start
            // matches nothing; any colour but red prints as white.
            if (banner != text.text + text.color)
            {
                banner = text.text + text.color;
                print($"{time,6:0.0}s banner \"{text.text}\" {(text.color == Color.red ? "red" : "white")}");
            }
            // Stepping last means a line labelled 0.2s shows the scene after two steps.
            Engine.Step(FrameTime);
        }
    }

    // What a car has done so far, a line each step.
    static IEnumerable<string> Watch(GameObject car, string name)
    {
        // The Object operator makes a destroyed car equal null though the dictionary still holds
        // it.
        if (car == null)
        {
            yield return name + "gone at EndRoad";
            yield break;
        }
        var ai = car.GetComponent<CarAI>();
        var spaces = GameObject.FindGameObjectsWithTag("ParkingSpace");
        yield return name + "spawned, paint " + car.transform.Find("Car").Find("Cube_2_3").gameObject.GetComponent<MeshRenderer>().material.name;
        // Positions are compared exactly, so a target counts only when it is the very position of
        // a space.
        var space = spaces.FirstOrDefault(s => s.transform.position == ai.Target);
        if (space != null && !ai.Stationary)
        {
            yield return name + "at CenterRoad, to " + space.name;
        }
        if (ai.Target == GameObject.Find("EndRoad").transform.position && !ai.Stationary)
        {
            yield return name + "at CenterRoad, drives through";
        }
        space = spaces.FirstOrDefault(s => s.transform.position == car.transform.position);
        if (ai.Stationary && space != null)
        {
            yield return name + "parked in " + space.name;
        }
        // The is not null pattern skips the Object operator, so a destroyed person still counts as
        // out, while the == null tests below hold once it is destroyed.
        if (ai.MyPerson is not null)
        {
            yield return name + "person out";
            if (ai.MyPerson == null || ai.MyPerson.GetComponent<PersonAI>().Target == car.transform.position)
            {
                yield return name + "person at the gate";
            }
            if (ai.MyPerson == null)
            {
                yield return name + "person back at the car";
            }
        }
        // Still on a space but with its agent enabled again; the line tells whether that plot is
        // still marked In.
        if (ai.Stationary && space != null && car.GetComponent<NavMeshAgent>().enabled)
        {
            yield return name + "leaves, " + space.name + (space.GetComponent<ParkingPlot>().In ? " taken" : " free");
        }
    }
}
