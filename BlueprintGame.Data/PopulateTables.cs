/*
 * Builds the game's seed data as new arrays on every call. It makes one item per entry in
 * ImageBank.ItemImages, one NPC per NpcCharacter value, each with one starting item and two skill
 * boosts, and four buildings. Items and NPCs are assembled from constant tables keyed by (skill,
 * level) pairs or by NpcCharacter, so any missing key throws. Buildings come from a shared
 * PopulateBuilding and are converted by a factory the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.Buildings.MetaData;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Data
{
	public class PopulateTables
	{
		private readonly PopulateBuilding _populateBuilding = new PopulateBuilding();

		/// <summary>
		/// First throws InvalidOperationException when no item has exactly this name, and each call
		/// rebuilds the whole item array.
		/// </summary>
		public Item FindSpecificItem(string nameOfItem) => GetAllItems().First(item => item.Name == nameOfItem);

		/// <summary>
		/// Price depends only on the level, and SkillBonus grows by 5 per level value: level 0
		/// gives 5, level 2 gives 15.
		/// </summary>
		public Item[] GetAllItems() =>
			ImageBank.ItemImages.Select(x => new Item()
			{
				Name = StringConstants.ItemDescriptions[x.Key],
				Weight = 1,
				Quantity = 1,
				Buy = GameConstants.ItemCosts[x.Key.Item2].Buy,
				Sell = GameConstants.ItemCosts[x.Key.Item2].Sell,
				SkillBonus = 5 + ((int)x.Key.Item2 * 5),
				ItemImage = x.Value,
				Skill = x.Key.Item1,
				Level = x.Key.Item2
			}).ToArray();

		public Npc[] GetAllNpc() =>
			Enum.GetValues(typeof(NpcCharacter))
				.OfType<NpcCharacter>()
				.Select(x =>
				{
					// The fourth element is the (skill, bonusLevel) key of the NPC's starting
					// item; it must be a key of both StringConstants.ItemDescriptions and
					// ImageBank.ItemImages or the lookups below throw.
					var (level, primarySkill, secondarySkill, (skill, bonusLevel)) = NpcConstants.NpcStats[x];
					var (name, bio) = NpcConstants.NpcNames[x];

					var npc = new Npc()
					{
						Name = name,
						Level = level,
						History = bio,
						NpcCharacter = x,
						PortraitSnapshot = NpcConstants.NpcSnapshotPortraits[x],
						PortraitReal = NpcConstants.NpcFullPortraits[x],
						OwnedItems = new List<Item>
						{
							new Item()
							{
								Name = StringConstants.ItemDescriptions[(skill, bonusLevel)],
								Weight = 1,
								Quantity = 1,
								Buy = GameConstants.ItemCosts[bonusLevel].Buy,
								Sell = GameConstants.ItemCosts[bonusLevel].Sell,
								SkillBonus = 5 + ((int)bonusLevel * 5),
								ItemImage = ImageBank.ItemImages[(skill, bonusLevel)],
								Skill = skill,
								Level = bonusLevel
							}
						}
					};

					// The boost amounts are chosen by the NPC's level, not by its character.
					var (primary, secondary) = NpcConstants.NpcSkillValues[level];

					// When the primary and secondary skills are the same, both boosts add to that
					// one skill.
					npc.Skills[primarySkill] += primary;
					npc.Skills[secondarySkill] += secondary;

					return npc;
				})
				.ToArray();

		public Building[] GetBuildings(Func<PreBuilding, Building> createBuilding)
		{
			return new[]
			{
				createBuilding(_populateBuilding.GetBonanzaBuilding()),
				createBuilding(_populateBuilding.GetBruniBuilding()),
				createBuilding(_populateBuilding.GetAmericanBuilding()),
				createBuilding(_populateBuilding.GetPandoraBuilding())
			};
		}
	}
}
