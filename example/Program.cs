// The host program: runs the game from its Boot scene and carries out the commands given.
//   dotnet run --project example -- [--rows rows.sql] [--run-folder DIR] COMMAND...
// Commands, in order:
//   run:SECONDS        run the frame loop for that game time
//   until:TEXT:SECONDS run until some label on screen shows TEXT (at most SECONDS)
//   click:PATH[=EVENT[:MSG]]  click the object at PATH (as NGUI's UICamera would); EVENT is the
//                      GUIFrameEventID its prefab gives the button, MSG the button's message;
//                      left out, they stay as the frame's code set them
//   tap:PATH           tap the 3D object at PATH (a home building, a map's island, a mine): the
//                      pointer over its collider, pressed and released
//   touch:PATH|X,Y,Z   touch the battle's ground at the object at PATH (a role) or at the point:
//                      the pointer where the battle camera shows it, pressed and released
//   type:PATH=TEXT     type TEXT into the NGUI input field at PATH and close the keyboard
//   print              print the active frames and their labels' texts
//   PATH is a full path or starts at a frame's root; it names the first active object there, or
//   with #N at its end the N-th (list rows); where none is there, the blank art makes it. An
//   object that is not active takes nothing. On the blank Home scene the island of a stage is at
//   mapM_islandK/root/guanqiaK (M the map's map_res_id, K the stage's pos_id, a mine's stage id).
// The game finds the gate through the setting WELVAVEX_GATE (host:port); see example/run.sh.
using System;
using System.IO;
using System.Linq;

namespace Welvavex.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string root = FindRoot();
            string runFolder = Path.Combine(Path.GetTempPath(), "welvavex-run");
            string rows = null;
            int i = 0;
            for (; i < args.Length && args[i].StartsWith("--"); i += 2)
            {
                if (args[i] == "--rows") rows = File.ReadAllText(args[i + 1]);
                else if (args[i] == "--run-folder") runFolder = args[i + 1];
                else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
            }

            Host host = new Host(root, runFolder);
            host.Prepare(rows);
            host.Boot();
            for (; i < args.Length; i++)
            {
                string[] cmd = args[i].Split(new[] { ':' }, 2);
                switch (cmd[0])
                {
                    case "run":
                        host.Run(float.Parse(cmd[1]));
                        break;
                    case "until":
                        int cut = cmd[1].LastIndexOf(':');
                        string text = cmd[1].Substring(0, cut);
                        if (!host.RunUntil(() => host.Screen().Contains(text), float.Parse(cmd[1].Substring(cut + 1))))
                            Console.WriteLine("# not seen: " + text);
                        break;
                    case "click":
                        string[] click = cmd[1].Split(new[] { '=' }, 2);
                        string[] ev = click.Length > 1 ? click[1].Split(new[] { ':' }, 2) : new string[] { null };
                        if (!host.Click(click[0], ev[0] == "" ? null : ev[0], ev.Length > 1 ? ev[1] : null))
                            Console.WriteLine("# no active object at " + cmd[1]);
                        break;
                    case "tap":
                        if (!host.Tap(cmd[1]))
                            Console.WriteLine("# no active object at " + cmd[1]);
                        break;
                    case "touch":
                        if (!host.Touch(cmd[1]))
                            Console.WriteLine("# no active object at " + cmd[1]);
                        break;
                    case "type":
                        string[] typed = cmd[1].Split(new[] { '=' }, 2);
                        if (!host.Type(typed[0], typed.Length > 1 ? typed[1] : ""))
                            Console.WriteLine("# no active input field at " + typed[0]);
                        break;
                    case "print":
                        Console.WriteLine(host.Screen());
                        break;
                    default:
                        Console.Error.WriteLine("unknown command " + args[i]);
                        return 2;
                }
            }
            UnityEngine.EngineHost.Quit();
            return 0;
        }

        // The project's root: the folder above this program that holds Welvavex.csproj.
        private static string FindRoot()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (d.GetFiles("Welvavex.csproj").Any())
                    return d.FullName;
            return Directory.GetCurrentDirectory();
        }
    }
}
