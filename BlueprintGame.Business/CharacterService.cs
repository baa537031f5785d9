/*
 * Resets, levels and sets up people and players. Levelling depends on the runtime type: a Player
 * or an Npc at a given Level. Background setup copies entries from the BackgroundConstants tables
 * onto the player. It then calls SumSkillLevels, so each skill becomes a base of 10 plus added
 * points plus the new background points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using Core.Common;

namespace BlueprintGame.Business
{
    public class CharacterService
    {
        public void CleanPerson(Person person)
        {
            person.History = null;
            person.JobStatus = new JobStatus();
            person.Valuables = new List<Valuable>();
        }

        public void LevelPerson(Person person)
        {
            switch (person)
            {
                case Player player:
                    // Players only receive 20 skill points to spend; their skill values are not
                    // changed here.
                    player.SkillPoints += 20;
                    player.Level += 1;
                    break;
                case Npc npc when npc.Level == Level.Lvl1:
                    // Only skills above 10 grow, so an Lvl1 NPC skill of 12 becomes 32 while one
                    // at exactly 10 stays 10.
                    Enum.GetValues(typeof(Skill)).OfType<Skill>().Where(x => npc.Skills[x] > 10).ForEach(x => npc.Skills[x] += 20);
                    npc.Level += 1;
                    break;
                case Npc npc when npc.Level == Level.Lvl2 || npc.Level == Level.Lvl3:
                    Enum.GetValues(typeof(Skill)).OfType<Skill>().Where(x => npc.Skills[x] > 10).ForEach(x => npc.Skills[x] += 15);
                    npc.Level += 1;
                    break;
                // Lvl4 NPCs are left as they are, so Lvl4 works as the level cap.
                case Npc npc when npc.Level == Level.Lvl4:
                    break;
                // Any other NPC level throws; a Person that is neither a Player nor an Npc matches
                // no case and is left unchanged.
                case Npc _:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void SumSkillLevels(Player player)
        {
            foreach (var skillType in StrongEnum.AllValues<Skill>())
            {
                // Recomputed from scratch on every call: 5 added points and 3 background points
                // give 18, and when both lookups yield null the skill is 10.
                player.Skills[skillType] = 10 +
                    (player.AddedSkillsPoint.ValueIfExistsNullable(skillType) ?? 0) +
                    (player.BackgroundSkills.ValueIfExistsNullable(skillType) ?? 0);
            }
        }

        public void UpdateBasedOnBackground(Player player, BackgroundType background, Gender gender)
        {
            var (name, bg, portrait, photo) = BackgroundConstants.NameAndBackgrounds[(background, gender)];
            var (money, skills) = BackgroundConstants.BackgroundData[background];

            player.Background = background;
            player.History = bg;
            // Replaces the previous background skills rather than merging them; a skill listed
            // twice in the constants makes ToDictionary throw.
            player.BackgroundSkills = skills.ToDictionary(x => x.Item1, x => x.Item2);
            player.Money = money;
            player.Name = name;
            player.PortraitSnapshot = photo;
            player.PortraitReal = portrait;
            player.Gender = gender;

            // Must run after BackgroundSkills is assigned, or the totals would use the old
            // background.
            SumSkillLevels(player);
        }
    }
}
