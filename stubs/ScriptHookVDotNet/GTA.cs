// Stand-in for the game and ScriptHookVDotNet v3, which cannot be had here: only the members the
// script calls, named and typed as in v3, over a small world held in lists. Not the real API.
using GTA.Math;
using GTA.Native;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace GTA.Math
{
    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
        public override string ToString()
        {
            return "(" + X + ", " + Y + ", " + Z + ")";
        }
    }
}
namespace GTA.Native
{
    public enum Hash
    {
        GET_RANDOM_INT_IN_RANGE,
        DOES_ENTITY_EXIST,
        DOES_BLIP_EXIST
    }
    public class InputArgument
    {
        internal object Value;
        public static implicit operator InputArgument(int value) => new InputArgument { Value = value };
        public static implicit operator InputArgument(Entity value) => new InputArgument { Value = value };
        public static implicit operator InputArgument(Blip value) => new InputArgument { Value = value };
    }
    public static class Function
    {
        // The draw behind GET_RANDOM_INT_IN_RANGE; a test may replace it to fix the draw.
        public static Random Random = new Random();
        public static T Call<T>(Hash hash, params InputArgument[] arguments)
        {
            switch (hash)
            {
                case Hash.GET_RANDOM_INT_IN_RANGE:
                    // Both ends are included, as the native's notes say.
                    return (T)(object)Random.Next((int)arguments[0].Value, (int)arguments[1].Value + 1);
                case Hash.DOES_ENTITY_EXIST:
                    return (T)(object)World.Entities.Contains(arguments[0].Value as Entity);
                default:
                    // Any hash other than the two above is answered as DOES_BLIP_EXIST in this
                    // stub, whereas the game calls the native that is named.
                    return (T)(object)World.Blips.Contains(arguments[0].Value as Blip);
            }
        }
    }
}
namespace GTA
{
    public enum BlipColor
    {
        Green = 2
    }
    public enum BlipSprite
    {
    }
    public enum WeaponHash
    {
        Unarmed,
        Pistol,
        SMG,
        AssaultSMG,
        CarbineRifle,
        AdvancedRifle,
        PumpShotgun
    }
    public struct Model
    {
        public string Name;
        public Model(string name)
        {
            Name = name;
        }
    }
    public abstract class Entity
    {
        public Model Model;
        public Vector3 Position;
    }
    public class Prop : Entity
    {
    }
    public class Ped : Entity
    {
        public TaskInvoker Task = new TaskInvoker();
        public WeaponCollection Weapons = new WeaponCollection();
        public bool IsShooting { get; internal set; }
    }
    public class TaskInvoker
    {
        // The last task given, kept in place of carrying it out.
        public string Last { get; private set; }
        public void ClearAllImmediately()
        {
            Last = null;
        }
        public void Cower(int duration)
        {
            Last = "Cower(" + duration + ")";
        }
        public void FightAgainst(Ped target)
        {
            Last = "FightAgainst(" + target.Model.Name + ")";
        }
    }
    public class Weapon
    {
        public WeaponHash Hash;
    }
    public class WeaponCollection
    {
        private List<WeaponHash> held = new List<WeaponHash>();
        public Weapon Current = new Weapon();
        public Weapon Give(WeaponHash weaponHash, int ammoCount, bool equipNow, bool isAmmoLoaded)
        {
            // Ammo count and isAmmoLoaded are ignored here, and Current is returned even when
            // equipNow is false, whereas the game returns the weapon just given.
            held.Add(weaponHash);
            if (equipNow)
            {
                Current.Hash = weaponHash;
            }
            return Current;
        }
        // Takes out a weapon the ped holds, and nothing else.
        public bool Select(WeaponHash weaponHash)
        {
            if (!held.Contains(weaponHash))
            {
                return false;
            }
            Current.Hash = weaponHash;
            return true;
        }
    }
    public class Blip
    {
        public Vector3 Position;
        public string Name;
        public BlipSprite Sprite;
        public BlipColor Color;
        public bool IsShortRange, IsFlashing, IsFriendly;
    }
    public class Player
    {
        public int WantedLevel;
        public Ped Character = new Ped { Model = new Model("player_zero") };
    }
    public static class Game
    {
        private static DateTime start = DateTime.Now;
        public static Player Player = new Player();
        // Milliseconds since the host started, as the game counts its time.
        public static int GameTime => (int)(DateTime.Now - start).TotalMilliseconds;
    }
    public static class World
    {
        // The stand-in's world: everything created and not removed.
        public static List<Entity> Entities = new List<Entity>();
        public static List<Blip> Blips = new List<Blip>();
        public static Prop CreateProp(Model model, Vector3 position, Vector3 rotation, bool dynamic, bool placeOnGround)
        {
            // Rotation, dynamic and placeOnGround are ignored in this stub, so the prop keeps its
            // given position; the game applies the rotation and, with placeOnGround, drops the
            // prop to the ground.
            Prop prop = new Prop { Model = model, Position = position };
            Entities.Add(prop);
            return prop;
        }
        public static Ped CreatePed(Model model, Vector3 position, float heading = 0f)
        {
            Ped ped = new Ped { Model = model, Position = position };
            Entities.Add(ped);
            return ped;
        }
        public static Blip CreateBlip(Vector3 position)
        {
            Blip blip = new Blip { Position = position };
            Blips.Add(blip);
            return blip;
        }
    }
    public abstract class Script
    {
        public event EventHandler Tick;
        public event KeyEventHandler KeyDown;
        protected Script()
        {
            Host.Scripts.Add(this);
        }
        internal void raisetick()
        {
            Tick?.Invoke(this, EventArgs.Empty);
        }
        internal void raisekeydown(Keys key)
        {
            KeyDown?.Invoke(this, new KeyEventArgs(key));
        }
    }
}
