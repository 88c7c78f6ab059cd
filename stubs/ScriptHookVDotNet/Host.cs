// Stand-in for the script hook's host part: it loads scripts, drives them a frame at a time from
// standard input and prints the stand-in's world after each frame.
using GTA.Native;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
namespace GTA
{
    public static class Host
    {
        public static List<Script> Scripts = new List<Script>();
        /// <summary>
        /// Empties the world and forgets every script, for a test to start from nothing.
        /// </summary>
        public static void Reset()
        {
            Scripts.Clear();
            World.Entities.Clear();
            World.Blips.Clear();
            Game.Player = new Player();
            Function.Random = new Random();
        }
        /// <summary>
        /// One frame: a key name raises KeyDown with that key, "shoot" has the player fire during the
        /// frame; then Tick is raised. Returns the world as printed.
        /// </summary>
        public static string Frame(string line)
        {
            Keys key;
            bool pressed = Enum.TryParse(line, true, out key);
            Game.Player.Character.IsShooting = line == "shoot";
            foreach (Script script in Scripts)
            {
                if (pressed)
                {
                    script.raisekeydown(key);
                }
                script.raisetick();
            }
            StringBuilder world = new StringBuilder();
            foreach (Entity e in World.Entities)
            {
                Ped ped = e as Ped;
                world.AppendLine(e.Model.Name + " at " + e.Position + (ped == null ? "" : " weapon " + ped.Weapons.Current.Hash + " task " + (ped.Task.Last ?? "none")));
            }
            foreach (Blip b in World.Blips)
            {
                world.AppendLine("blip \"" + b.Name + "\" sprite " + (int)b.Sprite + " " + b.Color + " at " + b.Position);
            }
            return world.AppendLine("wanted level " + Game.Player.WantedLevel).ToString();
        }
        /// <summary>
        /// Creates every script in the assemblies named on the command line, as the script hook does,
        /// then runs a frame for each line of standard input.
        /// </summary>
        static void Main(string[] args)
        {
            foreach (string path in args)
            {
                foreach (Type type in Assembly.LoadFrom(path).GetTypes())
                {
                    if (type.IsSubclassOf(typeof(Script)))
                    {
                        Activator.CreateInstance(type);
                    }
                }
            }
            for (string line; (line = Console.ReadLine()) != null;)
            {
                Console.Write("> " + line + Environment.NewLine + Frame(line));
            }
        }
    }
}
