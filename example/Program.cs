// The start: does the engine's part. It builds the scene, runs its frames, and turns the player's
// typed commands into the calls that the engine makes for taps, physics and ads.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Start()
    {
        // LevelLoader must be set first: LoadLevel clears the scene, then calls it to build level
        // 0.
        Engine.LevelLoader = Scene.Build;
        Application.LoadLevel(0);
    }

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A failing command prints its error and the loop goes on; reflection, as in
            // SendMessage, wraps exceptions, so the inner one's message is shown.
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
        // Progress kept in PlayerPrefs reaches the file only here, once the input has ended.
        PlayerPrefs.Save();
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static string Text(object v)
    {
        // The Object bool operator treats a destroyed object as missing, so it prints as null too.
        if (v is UnityEngine.Object o) return o ? o.name : "null";
        if (v is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(Text)) + "]";
        return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
    }

    public static void Execute(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // wait 1 runs Round(1 / 0.02) = 50 frames.
        if (w[0] == "wait") { Engine.Run(Number(w[1])); return; }
        // Any other word after ad is reported as no such command.
        if (w[0] == "ad" && (w.Length > 1 && (w[1] == "watched" || w[1] == "closed"))) { Heyzap.HZIncentivizedAd.Finish(w[1] == "watched"); return; }
        if (w[0] == "show" && w.Length == 1)
        {
            Console.WriteLine("time " + Time.time + ", time scale " + Time.timeScale);
            foreach (var kv in PlayerPrefs.All) Console.WriteLine(kv.Key + " = " + kv.Value);
            return;
        }
        bool physics = w[0] == "enter" || w[0] == "exit" || w[0] == "hit";
        if (!physics && w[0] != "click" && w[0] != "move" && w[0] != "show") { Console.WriteLine("no such command: " + w[0]); return; }
        // physics reaches only objects active in the scene
        GameObject target = w.Length < 2 ? null : physics ? GameObject.Find(w[1]) : Engine.Objects.Find(o => o.name == w[1]);
        // Unlike the physics commands, click, move and show find their target among inactive
        // objects too, taking the first of that name.
        GameObject other = physics && w.Length > 2 ? GameObject.Find(w[2]) : null;
        // A command with no object name has a null target and ends here.
        if (target == null || (physics && other == null)) { Console.WriteLine("no such object in the scene: " + line); return; }
        switch (w[0])
        {
            // click Name Method a b sends the words as strings, and SendMessage converts each to
            // its parameter's type.
            case "click": target.SendMessage(w[2], w.Skip(3).ToArray()); break;
            case "move": target.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
            case "enter":
            case "exit":
                Collider collider = other.GetComponent<Collider>();
                if (collider) target.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider);
                break;
            case "hit":
                Rigidbody body = other.GetComponent<Rigidbody>();
                // hit A B 12 sets B's velocity to (12, 0, 0), if B has a Rigidbody, before A gets
                // OnCollisionEnter with B's transform.
                if (body) body.velocity = new Vector3(Number(w[3]), 0, 0);
                target.SendMessage("OnCollisionEnter", new Collision(other.transform));
                break;
            case "show":
                Console.WriteLine(target.name + ": active " + target.activeInHierarchy + ", position " + target.transform.position);
                foreach (Component c in target.GetComponents<Component>())
                {
                    // DeclaredOnly lists only the members that a component's own class declares,
                    // leaving out inherited ones such as gameObject and transform.
                    const BindingFlags own = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                    var values = c.GetType().GetFields(own).Select(f => f.Name + " = " + Text(f.GetValue(c)))
                        .Concat(c.GetType().GetProperties(own).Select(p => p.Name + " = " + Text(p.GetValue(c))));
                    Console.WriteLine("  " + c.GetType().Name + ": " + string.Join("; ", values));
                }
                break;
        }
    }
}
