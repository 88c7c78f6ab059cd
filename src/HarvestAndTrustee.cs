/*
 * Sets up and triggers a bank vault heist inside a partial Script class. harvestvault resets the
 * run's progress flags and index lists, then spawns three deposit-box cabinets and four loot
 * stacks, each with a green blip. banknpcscode fills hostagepeds and coppeds with the bank's
 * people. alertnpcs later turns those same lists into cowering hostages and fighting guards, so
 * banknpcscode has to run first for anyone to react. rndm and rndmw supply random model and weapon
 * choices, and playsfx plays a named sound.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.IO;
using System.Media;
using System.Windows.Forms;
namespace HarvestAndTrustee
{
    public partial class HarvestAndTrustee : Script
    {
        /// <summary>
        /// Returns a ped model name from a pool: 0 for bystanders and 1 for staff. For any other
        /// pool, p falls through unchanged.
        /// </summary>
        private string rndm(int pool)
        {
            string p = "";
            switch (pool)
            {
                case 0:
                    // For the bystander pool, each draw value has its own case, and each case
                    // assigns p and returns it in one step.
                    switch (Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 16))
                    {
                        case 0:
                            return p = "a_f_y_bevhills_03";

                        case 1:
                            return p = "a_f_y_bevhills_01";
                        case 2:
                            return p = "a_f_o_soucent_02";
                        case 3:
                            return p = "a_f_o_salton_01";
                        case 4:
                            return p = "a_f_m_business_02";
                        case 5:
                            return p = "a_f_m_ktown_01";
                        case 6:
                            return p = "a_f_y_vinewood_02";
                        case 7:
                            return p = "a_m_o_ktown_01";
                        case 8:
                            return p = "a_m_m_polynesian_01";
                        case 9:
                            return p = "a_f_y_tourist_02";
                        case 10:
                            return p = "a_m_m_bevhills_02";
                        case 11:
                            return p = "a_m_y_genstreet_02";
                        case 12:
                            return p = "a_m_y_genstreet_01";
                        case 13:
                            return p = "a_m_y_busicas_01";
                        case 14:
                            return p = "a_m_y_eastsa_01";
                        case 15:
                            return p = "a_m_y_stbla_02";
                        case 16:
                            return p = "a_m_y_gencaspat_01";
                    }
                    // This is reached only when the draw matches no case; p is still empty then,
                    // so the method returns an empty string.
                    break;
                case 1:
                    // For draws 0 to 5, the staff pool is weighted toward a_m_y_business_02 (three
                    // cases), then a_f_y_business_04 (two) and a_f_y_business_02 (one).
                    switch (Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 6))
                    {
                        case 0:
                            return p = "a_m_y_business_02";

                        case 1:
                            return p = "a_m_y_business_02";
                        case 2:
                            return p = "a_m_y_business_02";
                        case 3:
                            return p = "a_f_y_business_04";
                        case 4:
                            return p = "a_f_y_business_04";
                        case 5:
                            return p = "a_f_y_business_02";
                        case 6:
                            return p = "a_f_y_business_02";
                    }
                    break;

                case 3:

                    break;
            }
            return p;
        }
        /// <summary>
        /// Asks the game whether the handle still names an existing entity, so callers can skip
        /// peds that no longer exist.
        /// </summary>
        private bool entityexist(Entity e)
        {
            if (Function.Call<bool>(Hash.DOES_ENTITY_EXIST, e))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// This is the blip counterpart of entityexist and wraps the same kind of native existence
        /// check.
        /// </summary>
        private bool blipexist(Blip b)
        {
            if (Function.Call<bool>(Hash.DOES_BLIP_EXIST, b))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Each call starts a fresh run, resetting state left by the previous one before placing
        /// the vault's cabinets and loot.
        /// </summary>
        private void harvestvault()
        {
            // Each list is cleared and then refilled with zeros, leaving dindexlist with four
            // entries and each lindex list with three, so a repeat run starts from the same zeroed
            // state instead of appending to old entries.
            dindexlist.Clear();
            running = true;
            depo1done = false;
            depo22done = false;
            depo2done = false;
            depo3done = false;
            dindexlist.Add(0);
            alarmed = false;
            dindexlist.Add(0);
            dindexlist.Add(0);
            dindexlist.Add(0);
            lindexphaselist2.Clear();
            lindexphaselist.Clear();
            lindexlist.Clear();
            lindexphaselist2.Add(0);
            lindexphaselist2.Add(0);
            lindexphaselist2.Add(0);
            lindexphaselist.Add(0);
            lindexphaselist.Add(0);
            lindexphaselist.Add(0);
            lindexlist.Add(0);
            lindexlist.Add(0);
            lindexlist.Add(0);
            spawnproptolistrdr("ch_prop_ch_sec_cabinet_01e", new Vector3(-812.104f, -791.136f, 19.3471f), new Vector3(0f, 0f, -90f), true, true, proplist2);
            // spawnproptolistrdr leaves the prop it just made in temproprdr, and spawnblip leaves
            // its blip in objblip. Each must be copied right after its call, because the next
            // spawn overwrites it.
            depoboxprop1 = temproprdr;
            spawnblip(depoboxprop1.Position, "Deposit Boxes", 730, BlipColor.Green, true, false, true, objblips);
            depoboxblip1 = objblip;
            spawnproptolistrdr("ch_prop_ch_sec_cabinet_01e", new Vector3(-812.104f, -793.1356f, 19.3471f), new Vector3(0f, 0f, -90f), true, true, proplist2);
            depoboxprop2 = temproprdr;
            spawnblip(depoboxprop2.Position, "Deposit Boxes", 730, BlipColor.Green, true, false, true, objblips);
            depoboxblip2 = objblip;
            spawnproptolistrdr("ch_prop_ch_sec_cabinet_01e", new Vector3(-814.6134f, -796.1448f, 19.3471f), new Vector3(0f, 0f, 180f), true, true, proplist2);
            depoboxprop3 = temproprdr;
            spawnblip(depoboxprop3.Position, "Deposit Boxes", 730, BlipColor.Green, true, false, true, objblips);
            depoboxblip3 = objblip;
            // The setting is matched exactly, so case matters. A value other than Random, Cash or
            // Gold leaves vaultcontstring as it was.
            string lootsetting = ini.Read("Loot", "Settings");
            if (lootsetting == "Random")
            {
                // Draws 0 to 6 pick cash and 7 to 9 pick gold, so a Random run holds cash about
                // seven times in ten.
                if (Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 10) < 7)
                {
                    vaultcontstring = "h4_prop_h4_cash_stack_01a";
                }
                else
                {
                    vaultcontstring = "h4_prop_h4_gold_stack_01a";
                }
            }
            if (lootsetting == "Cash")
            {
                vaultcontstring = "h4_prop_h4_cash_stack_01a";
            }
            if (lootsetting == "Gold")
            {
                vaultcontstring = "h4_prop_h4_gold_stack_01a";
            }
            // The blip sprite and label follow the chosen prop. Cash uses 272 and anything else uses
            // 618, including a value left over from an earlier run.
            if (vaultcontstring == "h4_prop_h4_cash_stack_01a")
            {
                vaultcontsprite = 272;
                vaultcontlabel = "Cash";
            }
            else
            {
                vaultcontsprite = 618;
                vaultcontlabel = "Gold";
            }
            // All four stacks share one model, so a single run is either all cash or all gold.
            // They go into proplist, while the cabinets went into proplist2.
            spawnproptolistrdr(vaultcontstring, new Vector3(-814.787f, -791.2664f, 20.2464f), new Vector3(0f, 0f, -90.2266f), true, false, proplist);
            vlp1 = temproprdr;
            // The blip is placed at temproprdr before the next spawn replaces it, so it sits on
            // the stack just stored in vlp1.
            spawnblip(temproprdr.Position, vaultcontlabel, vaultcontsprite, BlipColor.Green, false, false, true, objblips);
            vl1b = objblip;
            spawnproptolistrdr(vaultcontstring, new Vector3(-813.8919f, -791.1105f, 20.2464f), new Vector3(0f, 0f, 175.3627f), true, false, proplist);
            vlp2 = temproprdr;
            spawnblip(temproprdr.Position, vaultcontlabel, vaultcontsprite, BlipColor.Green, false, false, true, objblips);
            vl2b = objblip;
            spawnproptolistrdr(vaultcontstring, new Vector3(-814.7502f, -792.7045f, 20.2464f), new Vector3(0f, 0f, -90.1399f), true, false, proplist);
            vlp3 = temproprdr;
            spawnblip(temproprdr.Position, vaultcontlabel, vaultcontsprite, BlipColor.Green, false, false, true, objblips);
            vl3b = objblip;
            spawnproptolistrdr(vaultcontstring, new Vector3(-813.9004f, -792.5403f, 20.2464f), new Vector3(0f, 0f, 88.4574f), true, false, proplist);
            vlp4 = temproprdr;
            spawnblip(temproprdr.Position, vaultcontlabel, vaultcontsprite, BlipColor.Green, false, false, true, objblips);
            vl4b = objblip;
        }
        /// <summary>
        /// Staffs the bank around the vault: two staff and two bystanders as hostages, a guard with a
        /// weapon in hand, and copped at the vault door with its pistol still holstered.
        /// </summary>
        private void banknpcscode()
        {
            // Clearing the lists only forgets the earlier peds; it does not remove them from the
            // world.
            hostagepeds.Clear();
            coppeds.Clear();
            // The two peds drawn from pool 1 are bank staff and the two from pool 0 are
            // bystanders, each at a fixed spot in the lobby.
            hostagepeds.Add(World.CreatePed(new Model(rndm(1)), new Vector3(-808.5f, -788.1f, 19.35f)));
            hostagepeds.Add(World.CreatePed(new Model(rndm(1)), new Vector3(-806.9f, -789.6f, 19.35f)));
            hostagepeds.Add(World.CreatePed(new Model(rndm(0)), new Vector3(-804.2f, -792.3f, 19.35f)));
            hostagepeds.Add(World.CreatePed(new Model(rndm(0)), new Vector3(-805.6f, -794.8f, 19.35f)));
            Ped guard = World.CreatePed(new Model("s_m_m_security_01"), new Vector3(-803f, -790.5f, 19.35f));
            // The guard gets a random weapon from rndmw with 250 rounds and equips it at once.
            // That is why alertnpcs does not need to change its weapon.
            guard.Weapons.Give(rndmw(), 250, true, true);
            coppeds.Add(guard);
            // Given but not taken out, so the alarm finds copped unarmed and hands it the pistol.
            copped = World.CreatePed(new Model("s_m_m_security_01"), new Vector3(-810.6f, -795.6f, 19.35f));
            copped.Weapons.Give(WeaponHash.Pistol, 100, false, true);
            coppeds.Add(copped);
        }
        private void alertnpcs()
        {
            // copped is also in coppeds, so it gets its fight task in the loop below. Clearing
            // first drops whatever it was doing at once.
            if (entityexist(copped))
            {
                copped.Task.ClearAllImmediately();
            }
            // vehtimer is a game-time deadline 30000 ms, or 30 seconds, after the alarm. For
            // example, an alarm at 120000 ms sets it to 150000.
            vehtimer = Game.GameTime + 30000;
            tii = 0;
            Game.Player.WantedLevel = 3;
            foreach (Ped h in hostagepeds)
            {
                if (entityexist(h))
                {
                    // A duration of -1 keeps the hostages cowering with no time limit.
                    h.Task.Cower(-1);
                }
            }
            foreach (Ped f in coppeds)
            {
                if (entityexist(f))
                {
                    // Only a ped holding nothing is switched to the pistol. The guard keeps the
                    // weapon it already has out.
                    if (f.Weapons.Current.Hash == WeaponHash.Unarmed)
                    {
                        f.Weapons.Select(WeaponHash.Pistol);
                    }
                    // Every living guard targets the player character, not the hostages.
                    f.Task.FightAgainst(Game.Player.Character);
                }
            }
        }
        private void playsfx(string name)
        {
            // The path is relative, so it resolves against the process working directory, normally
            // the game folder. The file is the sound's name plus ".wav".
            soundPlayer.SoundLocation = Path.Combine(folder, name + ".wav");
            // Play starts the sound and returns without waiting for it to finish.
            soundPlayer.Play();
        }
        WeaponHash rndmw()
        {
            // For draws 0 to 5, three cases give AssaultSMG, two give SMG and one gives
            // CarbineRifle, so guards most often carry an assault SMG.
            switch (Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 6))
            {
                case 0:
                    return WeaponHash.CarbineRifle;
                case 1:
                    return WeaponHash.AssaultSMG;
                case 2:
                    return WeaponHash.AssaultSMG;
                case 3:
                    return WeaponHash.AssaultSMG;
                case 4:
                    return WeaponHash.SMG;
                case 5:
                    return WeaponHash.SMG;
                case 6:
                    return WeaponHash.CarbineRifle;
                case 7:
                    return WeaponHash.SMG;
                case 8:
                    return WeaponHash.PumpShotgun;
                case 9:
                    return WeaponHash.AdvancedRifle;
            }
            // Any value with no matching case falls back to CarbineRifle, so the method always
            // returns a weapon.
            return WeaponHash.CarbineRifle;
        }
    }
}
