/*
 * Sets up the heist script. The constructor opens the settings ini under the data folder and hooks
 * the key and tick events. F10 calls harvestvault and then banknpcscode, but only while no run is
 * on. Each tick watches for the player's first shot of a run, which plays the alarm and calls
 * alertnpcs. The two spawn helpers create a prop or a blip, keep it in a shared last-created field
 * and add it to whatever list the caller passes.
 */
using GTA;
using GTA.Math;
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Windows.Forms;
namespace HarvestAndTrustee
{
    public partial class HarvestAndTrustee : Script
    {
        // The script's data folder, relative to the game folder.
        private static readonly string folder = Path.Combine("scripts", "HarvestAndTrustee");
        private IniFile ini;
        private SoundPlayer soundPlayer = new SoundPlayer();
        /// <summary>
        /// temproprdr holds only the most recent prop that spawnproptolistrdr made, and each call
        /// overwrites it; objblip does the same for blips.
        /// </summary>
        private Prop temproprdr, depoboxprop1, depoboxprop2, depoboxprop3, vlp1, vlp2, vlp3, vlp4;
        private Blip objblip, depoboxblip1, depoboxblip2, depoboxblip3, vl1b, vl2b, vl3b, vl4b;
        private List<Prop> proplist = new List<Prop>();
        private List<Prop> proplist2 = new List<Prop>();
        private List<Blip> objblips = new List<Blip>();
        private Ped copped;
        private List<Ped> hostagepeds = new List<Ped>();
        private List<Ped> coppeds = new List<Ped>();
        private List<int> dindexlist = new List<int>();
        private List<int> lindexlist = new List<int>();
        private List<int> lindexphaselist = new List<int>();
        private List<int> lindexphaselist2 = new List<int>();
        private bool running, alarmed, depo1done, depo2done, depo22done, depo3done;
        private int vaultcontsprite, vehtimer, tii;
        // Cash until the Loot setting picks otherwise.
        private string vaultcontstring = "h4_prop_h4_cash_stack_01a";
        private string vaultcontlabel;
        public HarvestAndTrustee()
        {
            // The path is relative, so it resolves against the working directory at the time the
            // script is created; the game folder has to be current then for the settings to be
            // found.
            ini = new IniFile(Path.Combine(folder, "HarvestAndTrustee.ini"));
            Tick += ontick;
            KeyDown += onkeydown;
        }
        private void onkeydown(object sender, KeyEventArgs e)
        {
            // F10 starts a run only while none is on.
            if (e.KeyCode == Keys.F10 && !running)
            {
                harvestvault();
                banknpcscode();
            }
        }
        private void ontick(object sender, EventArgs e)
        {
            // The player's first shot of a run trips the alarm; alarmed keeps it to once a run.
            if (running && !alarmed && Game.Player.Character.IsShooting)
            {
                alarmed = true;
                playsfx("alarm");
                alertnpcs();
            }
        }
        private void spawnproptolistrdr(string model, Vector3 position, Vector3 rotation, bool dynamic, bool placeOnGround, List<Prop> list)
        {
            // The caller's list, not temproprdr, is what keeps every prop of a batch, since the
            // field is overwritten on the next call.
            temproprdr = World.CreateProp(new Model(model), position, rotation, dynamic, placeOnGround);
            list.Add(temproprdr);
        }
        private void spawnblip(Vector3 position, string name, int sprite, BlipColor color, bool shortrange, bool flashing, bool friendly, List<Blip> list)
        {
            objblip = World.CreateBlip(position);
            // The int is cast to BlipSprite unchecked, so any number can be passed, such as the
            // 730, 272 and 618 the tests read back.
            objblip.Sprite = (BlipSprite)sprite;
            objblip.Color = color;
            // The name goes on after the sprite, which resets it in the game.
            objblip.Name = name;
            objblip.IsShortRange = shortrange;
            objblip.IsFlashing = flashing;
            objblip.IsFriendly = friendly;
            // The blip is added to the list only after all of its properties are set.
            list.Add(objblip);
        }
    }
}
