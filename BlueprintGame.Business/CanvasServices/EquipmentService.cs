/*
 * Runs the equipment store for the player character and the active job's crew. Purchases and sales
 * are first staged in each person's ItemsToBuy and ItemsToSell lists. The net cost is worked out
 * from those lists each time it is read. Only PayAndExit charges the character's money, while
 * BackToOffice drops staged purchases and gives staged sales back to their owners. Each action
 * reinitializes the canvas through the controller.
 */
using BlueprintGame.Business.GameController;
using BlueprintGame.Entities;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Enums;
using Core.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlueprintGame.Business.CanvasServices
{
    public class EquipmentService
    {
        private readonly IGameController _gameController;

        public EquipmentService(IGameController gameController)
        {
            _gameController = gameController;
        }

        /// <summary>
        /// Rebuilt on each access: the character first, then only the Npc members of the active
        /// job's crew.
        /// </summary>
        public Person[] CurrentCrew => new Person[] { WorldData.Character }.Concat(WorldData.ActiveJob.Crew.OfType<Npc>()).ToArray();

        /// <summary>
        /// Buy prices of staged purchases minus sell prices of staged sales across the crew. For
        /// example, buying 300 and selling 100 gives 200, and a negative value means the store owes
        /// the character.
        /// </summary>
        public int MoneyOwedToStore => CurrentCrew.SelectMany(x => x.ItemsToBuy).Select(x => x.Buy).Sum() - 
            CurrentCrew.SelectMany(x => x.ItemsToSell).Select(x => x.Sell).Sum();

        public bool PendingItems => CurrentCrew.Any(x => x.ItemsToSell.Any() || x.ItemsToBuy.Any());

        public WorldData WorldData => _gameController.WorldData;

        public void BackToOffice()
        {
            CurrentCrew.ForEach(x => x.OwnedItems.AddRange(x.ItemsToSell));
            CurrentCrew.ForEach(x => x.ItemsToBuy.Clear());
            CurrentCrew.ForEach(x => x.ItemsToSell.Clear());

            // go back to office
            WorldData.CurrentPerson = WorldData.Character;
            _gameController.CurrentScreen = ScreenCanvas.Office;
            _gameController.ReinitializeCanvas();
        }

        public void BuyItem(Item item)
        {
            // Refuses the purchase if the character's money can't cover what is already owed plus
            // this item, or if the selected person holds more than three current items.
            if (WorldData.Character.Money < (MoneyOwedToStore + item.Buy) || WorldData.CurrentPerson.CurrentItems.Length > 3)
            {
                return;
            }

            WorldData.CurrentPerson.ItemsToBuy.Add(item);
            _gameController.ReinitializeCanvas();
        }

        public void PayAndExit()
        {
            // Staged sales were already taken out of OwnedItems, so clearing ItemsToSell before
            // BackToOffice stops them being handed back.
            WorldData.Character.Money -= MoneyOwedToStore;
            CurrentCrew.ForEach(x => x.OwnedItems.AddRange(x.ItemsToBuy));
            CurrentCrew.ForEach(x => x.ItemsToSell.Clear());
            BackToOffice();
        }

        public void SelectEquipmentPage(Level level)
        {
            WorldData.SelectedEquipmentPage = level;
            _gameController.ReinitializeCanvas();
        }

        public void SelectPerson(Person person)
        {
            WorldData.CurrentPerson = person;
            _gameController.ReinitializeCanvas();
        }

        public void SellItem(Item item, Person person)
        {
            // Selling an item that is still staged for purchase just cancels that purchase.
            // Otherwise the owned item moves into the staged sales.
            if (person.ItemsToBuy.Contains(item))
                person.ItemsToBuy.Remove(item);
            else
            {
                person.ItemsToSell.Add(item);
                person.OwnedItems.Remove(item);
            }

            _gameController.ReinitializeCanvas();
        }
    }
}
