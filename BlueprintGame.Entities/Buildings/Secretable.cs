/*
 * Base for items that carry a Level and a Secret. Each subclass supplies its own secret text.
 */
using System;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public abstract class Secretable
    {
        public Level Level { get; set; }
        public Secret Secret { get; set; }

        public abstract string GetSecretInfo();
    }
}
