// The example host: plays Unity's part for the stand-in engine. It points the engine at the
// game's Resources, the save file and a screen size, builds each scene's root objects, loads Boot,
// and then runs the player's commands read from standard input, one a line.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using peldador.MedievalToyWars;

static class Program
{
  static int Main(string[] args)
  {
    Engine.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
    Engine.PlayerPrefsPath = Environment.GetEnvironmentVariable("GAME_SAVE_FILE") ?? Engine.PlayerPrefsPath;
    Engine.ScreenWidth = 1280;
    Engine.ScreenHeight = 720;
    Engine.RegisterScene(Scenes.Boot.ToString(), () => new GameObject(Scenes.Boot.ToString()).AddComponent<BootLoader>());
    // Each level scene: the level prefab (camera, controller, cannon, characters); its shells come from the level asset.
    foreach (var levelFile in Directory.GetFiles(Path.Combine(Engine.ResourcesPath, "ScriptableObjects", "Levels"), "*.json"))
    {
      Engine.RegisterScene("Level_" + Path.GetFileNameWithoutExtension(levelFile), () => UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Level")));
    }
    Engine.RegisterScene(Scenes.Splash.ToString(), () => UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Scenes/Splash")));
    Engine.RegisterScene(Scenes.Map.ToString(), () => UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Scenes/Map")));
    Engine.LoadScene(Scenes.Boot.ToString());

    string line;
    while ((line = Console.ReadLine()) != null)
    {
      var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
      if (words.Length == 0)
      {
        continue;
      }
      switch (words[0])
      {
        case "frames":
          Engine.RunFrames(int.Parse(words[1]));
          break;
        case "tap":
          Drag(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[1]), float.Parse(words[2]));
          break;
        case "drag":
          Drag(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
          break;
        case "key":
          Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
          Engine.RunFrames(1);
          break;
        case "scene":
          Engine.LoadScene(words[1]);
          break;
        case "print":
          foreach (var root in Engine.RootObjects)
          {
            Print(root.transform, 0);
          }
          break;
        case "quit":
          return 0;
        default:
          Console.WriteLine("Unknown command: " + line);
          break;
      }
    }
    return 0;
  }

  // Presses at the first point, moves to the second over a few frames and lifts there.
  static void Drag(float x1, float y1, float x2, float y2)
  {
    const int steps = 5;
    Engine.SetMousePosition(new Vector2(x1, y1));
    Engine.SetMouseButton(0, true);
    Engine.RunFrames(1);
    for (int step = 1; step <= steps && (x1 != x2 || y1 != y2); step++)
    {
      Engine.SetMousePosition(Vector2.Lerp(new Vector2(x1, y1), new Vector2(x2, y2), (float)step / steps));
      Engine.RunFrames(1);
    }
    Engine.SetMouseButton(0, false);
    Engine.RunFrames(1);
  }

  // One line an active object: its name and position, then what its components show.
  static void Print(Transform transform, int depth)
  {
    if (!transform.gameObject.activeSelf)
    {
      return;
    }
    Console.WriteLine(new string(' ', depth * 2) + transform.name + " " + transform.position);
    foreach (var component in transform.GetComponents<Component>())
    {
      foreach (var shown in new[] { "text", "CurrentSprite", "CurrentClip", "clip" })
      {
        var property = component.GetType().GetProperty(shown, BindingFlags.Public | BindingFlags.Instance);
        var value = property == null ? null : property.GetValue(component, null);
        if (value != null)
        {
          var name = value.GetType().GetField("name");
          Console.WriteLine(new string(' ', depth * 2 + 2) + component.GetType().Name + "." + shown + ": " + (value is UnityEngine.Object ? ((UnityEngine.Object)value).name : name != null ? name.GetValue(value) : value));
        }
      }
    }
    for (int i = 0; i < transform.childCount; i++)
    {
      Print(transform.GetChild(i), depth + 1);
    }
  }
}
