/*
 * Models a room: its portals, containers, position, text and an outside flag. It writes a
 * multi-line status by combining its own text with each portal's and container's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class Room : Secretable
    {
        public Room()
        {
            // Both lists start empty, so a new room prints just its own line.
            Portals = new List<Portal>();
            Containers = new List<Container>();
        }

        public List<Container> Containers { get; set; }
        public HorizontalLocation HorizontalLocation { get; set; }
        public bool IsOutside { get; set; }
        public List<Portal> Portals { get; set; }
        public string Text { get; set; }
        public VerticalLocation VerticalLocation { get; set; }

        public override string GetSecretInfo()
        {
            return "Hidden room: " + Text;
        }

        public override string ToString()
        {
            var roomText = "Room: " + Text;
            var portalStatus = Portals.Select(x => x.ToString());
            var containerStatus = Containers.Select(x => x.ToString());
            // The room line comes first, then one line per portal, then one per container. A room
            // with one portal and two containers prints four lines.
            var texts = new[] { roomText }.Concat(portalStatus).Concat(containerStatus);
            return string.Join(Environment.NewLine, texts);
        }
    }
}
