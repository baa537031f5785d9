/*
 * Base for a tree of map elements. Each element has a size, an offset, an optional scale, a
 * tooltip, a click Action and child elements. SetAction, SetTooltip and Subs each return the same
 * instance, so calls can be chained while a tree is built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace BlueprintGame.Entities.MapElements
{
    public abstract class MapElement
    {
        /// <summary>
        /// Runs the parameterless constructor first, so the child list exists before size and
        /// offset are set.
        /// </summary>
        protected MapElement(Size size, Point offset) : this()
        {
            this.Size = size;
            this.Offset = offset;
        }

        protected MapElement()
        {
            this.MapElements = new List<MapElement>();
        }

        public Action Action { get; set; }
        public List<MapElement> MapElements { get; }

        public Point Offset { get; set; }
        public float? Scale { get; set; }

        public Size Size { get; set; }
        public string Tooltip { get; set; }

        public MapElement SetAction(Action action)
        {
            this.Action = action;
            return this;
        }

        public MapElement SetTooltip(string tooltip)
        {
            this.Tooltip = tooltip;
            return this;
        }

        public MapElement Subs(params MapElement[] mapElements)
        {
            // Null arguments are skipped, so optional children can be passed inline without
            // checks.
            this.MapElements.AddRange(mapElements.Where(x => x != null));
            return this;
        }
    }
}
