/*
 * Pairs a container with an icon, a status icon and two actions, a primary and a secondary. Every
 * property is a plain settable value.
 */
using System;

using System.Drawing;

using BlueprintGame.Entities.Buildings;

using BlueprintGame.ResLib;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class ContainerStatus
    {
        public Container Container { get; set; }
        public Image Icon { get; set; }
        public AvailableAction PrimaryAction { get; set; }
        public AvailableAction SecondaryAction { get; set; }
        public Image StatusIcon { get; set; }
    }
}
